/*
 * Builds a square grid of prefab copies centered on this object's position and removes them again.
 * GenerateBoard first clears any earlier board, then fills rows from the top-left, stepping right
 * by one cell plus padding and moving down one row at a time. Every copy is kept in a list so
 * ClearBoard can destroy it later.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardGenerator : MonoBehaviour
{
    [SerializeField]
    private GameObject _shapePrefab;
    [SerializeField]
    private int _sideLength;
    [SerializeField]
    private float _objectSideLength;
    [SerializeField]
    private float _paddingLength;

    private List<GameObject> _createdObjects;

    private void Awake()
    {
        if (_createdObjects == null)
        {
            _createdObjects = new List<GameObject>();
        }
    }

    public int GetNumberElements()
    {
        return _sideLength * _sideLength;
    }

    public void GenerateBoard()
    {
        ClearBoard();
        float initialX = GetInitialX();
        float initialY = GetInitialY();

        for (int i = 0; i < _sideLength; i++)
        {
            for (int j = 0; j < _sideLength; j++)
            {
                GameObject currentShape = Instantiate(_shapePrefab);
                _createdObjects.Add(currentShape);

                // Setting transform
                currentShape.transform.parent = this.transform;
                currentShape.transform.position = new Vector3(initialX, initialY, this.transform.position.z);
                initialX += _paddingLength + _objectSideLength;
            }
            initialX = GetInitialX();
            initialY -= _paddingLength + _objectSideLength;
        }
    }

    public void ClearBoard()
    {
        if (_createdObjects == null)
        {
            _createdObjects = new List<GameObject>();
        }

        for (int i = 0; i < _createdObjects.Count; i++)
        {
            // Entries destroyed elsewhere compare equal to null in Unity and are skipped.
            if (_createdObjects[i] != null)
            {
                Destroy(_createdObjects[i]);
            }
        }

        _createdObjects.Clear();
    }

    private float GetInitialX()
    {
        float middlePoint = this.transform.position.x;
        // Example: 3 cells of size 1 with padding 0.5 give a span of 3 + 2 × 0.5 = 4; centered on
        // x = 0, the first cell center is -2 + 0.5 = -1.5, and the cells sit at -1.5, 0 and 1.5.
        float totalLength = _sideLength * _objectSideLength + (_sideLength - 1) * (_paddingLength);

        return middlePoint - (totalLength / 2f) + (_objectSideLength / 2f);
    }

    private float GetInitialY()
    {
        float middlePoint = this.transform.position.y;
        float totalLength = _sideLength * _objectSideLength + (_sideLength - 1) * (_paddingLength);

        return middlePoint + (totalLength / 2f) - (_objectSideLength / 2f);
    }
}
