/*
 * Turns a mouse press and release over two clickable shapes into a connection: the press locks the
 * first shape and spawns a line that follows the mouse, and the release either anchors the line to
 * a second shape and hands the pair to ScoreManager, or unlocks the first shape and removes the
 * line.
 */
using UnityEngine;

public class PlayerInputHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _linePrefab;

    private LineConnector _currentLine;
    /// <summary>
    /// Blocks handling a second press before the release; it is set on every press, even one that
    /// hits no shape.
    /// </summary>
    private bool _holdingClick;
    private DynamicShape _initialShape;
    private DynamicShape _finalShape;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !_holdingClick)
        {
            _holdingClick = true;
            SetInitial(GetDynamicShapeUnderMouse());
        }
            
        if (Input.GetMouseButtonUp(0) && _holdingClick)
        {
            _holdingClick = false;
            SetFinal(GetDynamicShapeUnderMouse());
        }
    }

    private void SetInitial(DynamicShape pShape)
    {
        if (pShape != null)
        {
            _initialShape = pShape;
            // Marking the shape unclickable means the release raycast cannot pick the same shape,
            // so a press and release on one shape does not connect it to itself.
            _initialShape.IsClickable = false;
            _currentLine = Instantiate(_linePrefab).GetComponent<LineConnector>();
            _currentLine.SetPositionA(_initialShape.transform);
            _currentLine.SetEndIsMouse(true);
        }
    }

    private void SetFinal(DynamicShape pShape)
    {
        if (pShape != null && _currentLine != null)
        {
            _finalShape = pShape;
            _finalShape.IsClickable = false;
            _currentLine.SetPositionB(_finalShape.transform);
            _currentLine.SetEndIsMouse(false);

            ScoreManager.Instance.RegisterConnection(_initialShape, _finalShape, _currentLine);

            // ScoreManager destroys both shapes and the line, so the references are dropped here.
            _initialShape = null;
            _finalShape = null;
            _currentLine = null;
        }
        else if (_initialShape != null) 
        {
            _initialShape.IsClickable = true;

            if (_currentLine != null)
            {
                Destroy(_currentLine.gameObject);
                _currentLine = null;
            }
        }
    }

    /// <summary>
    /// Gets the first dynamic shape underneath the mouse position.
    /// </summary>
    /// <returns>The first dynamic shape underneath the mouse position.</returns>
    private DynamicShape GetDynamicShapeUnderMouse()
    {
        DynamicShape clickedShape = null;
        Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit2D[] hits = Physics2D.RaycastAll(rayPoint.origin, rayPoint.direction);

        foreach(RaycastHit2D h in hits)
        {
            DynamicShape shapeHit = h.collider.gameObject.GetComponent<DynamicShape>();

            // Takes the first clickable shape in hit order; other colliders and locked shapes are
            // skipped, and no match yields null.
            if (shapeHit != null && shapeHit.IsClickable) 
            {
                clickedShape = shapeHit;
                break;
            }
        }

        return clickedShape;
    }
}
