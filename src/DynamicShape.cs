/*
 * A board piece whose look is picked from three properties: shape, fill and outline color. On
 * Start it may roll random values for all three, then picks one border sprite and one center
 * sprite from flat arrays indexed by those values. RefreshVisuals repeats the sprite choice after
 * the values change.
 */
using System;
using UnityEngine;

public class DynamicShape : MonoBehaviour
{
    public static int NUMBER_OF_SHAPES = 3;
    public static int NUMBER_OF_FILLS = 2;
    public static int NUMBER_OF_COLORS = 3;

    [SerializeField]
    private SpriteRenderer _borderImage;
    [SerializeField]
    private SpriteRenderer _centerImage;
    [SerializeField]
    private Sprite[] _borderSprites;
    [SerializeField]
    private Sprite[] _centerSprites;
    [SerializeField]
    private Shape _shape;
    [SerializeField]
    private bool _random;
    [SerializeField]
    private Fill _fill;
    [SerializeField]
    private OutlineColor _outlineColor;

    private bool _isClickable = true;

    public enum Shape
    {
        Square,
        Circle,
        Triangle
    }

    public enum Fill
    {
        Lines,
        Polka
    }

    public enum OutlineColor
    {
        Red,
        Green,
        Blue
    }

    public Shape ShapeType
    {
        get
        {
            return _shape;
        }
    }

    public Fill FillType
    {
        get
        {
            return _fill;
        }
    }

    public OutlineColor ColorType
    {
        get
        {
            return _outlineColor;
        }
    }

    public bool IsClickable
    {
        get
        {
            return _isClickable;
        }

        set
        {
            _isClickable = value;
        }
    }

    private void Start()
    {
        if (_random)
        {
            RandomizeSettings();
        }

        SetCorrectVisuals();
    }

    private void Update()
    {
    }

    private void RandomizeSettings()
    {
        // Random.Range with int arguments excludes the upper bound, so each roll lands on a valid
        // enum value, for example 0 to 2 for shapes.
        _shape = (Shape)UnityEngine.Random.Range(0, NUMBER_OF_SHAPES);
        _fill = (Fill)UnityEngine.Random.Range(0, NUMBER_OF_FILLS);
        _outlineColor = (OutlineColor)UnityEngine.Random.Range(0, NUMBER_OF_COLORS);
    }

    public void RefreshVisuals()
    {
        SetCorrectVisuals();
    }
    private void SetCorrectVisuals()
    {
        // Example: Triangle (2) with Blue (2) reads border sprite 2 × 3 + 2 = 8, and Triangle with
        // Polka (1) reads center sprite 2 × 2 + 1 = 5.
        _borderImage.sprite = _borderSprites[((int)_shape * NUMBER_OF_SHAPES) + ((int)_outlineColor)];
        _centerImage.sprite = _centerSprites[((int)_shape * NUMBER_OF_FILLS) + ((int)_fill)];
    }
}
