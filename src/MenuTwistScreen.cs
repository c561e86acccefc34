/*
 * Menu screen that only holds Inspector-assigned references for the twist view: sprite sets, one
 * image per shape, fill and color option, two input fields named for guest name and instructions,
 * and a submit button. All of them are exposed through read-only properties, and the screen has no
 * logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class MenuTwistScreen : BaseMenuScreen
{
    /// <summary>
    /// Sprite pools for the shape, fill and color options.
    /// </summary>
    [SerializeField]
    private Sprite[] _shapeImages;
    [SerializeField]
    private Sprite[] _fillImages;
    [SerializeField]
    private Sprite[] _colorImages;

    /// <summary>
    /// Three shape images, matching the three DynamicShape.Shape values by name.
    /// </summary>
    [SerializeField]
    private Image _squareRelatedImage;
    [SerializeField]
    private Image _circleRelatedImage;
    [SerializeField]
    private Image _triangleRelatedImage;

    /// <summary>
    /// Two fill images and, below, three color images, the same counts as DynamicShape's
    /// NUMBER_OF_FILLS and NUMBER_OF_COLORS.
    /// </summary>
    [SerializeField]
    private Image _linesRelatedImage;
    [SerializeField]
    private Image _dotsRelatedImage;

    [SerializeField]
    private Image _redRelatedImage;
    [SerializeField]
    private Image _greenRelatedImage;
    [SerializeField]
    private Image _blueRelatedImage;

    /// <summary>
    /// The input fields and submit button are exposed as they are; any reading of them or click
    /// handling is attached by whatever uses this screen.
    /// </summary>
    [SerializeField]
    private InputField _guestNameInputField;
    [SerializeField]
    private InputField _instructionsInputField;
    [SerializeField]
    private Button _submitButton;

    /// <summary>
    /// The arrays are returned by reference, so callers can change their contents.
    /// </summary>
    public Sprite[] ShapeImages
    {
        get
        {
            return _shapeImages;
        }
    }

    public Sprite[] FillImages
    {
        get
        {
            return _fillImages;
        }
    }

    public Sprite[] ColorImages
    {
        get
        {
            return _colorImages;
        }
    }

    public Image SquareRelatedImage
    {
        get
        {
            return _squareRelatedImage;
        }
    }

    public Image CircleRelatedImage
    {
        get
        {
            return _circleRelatedImage;
        }
    }

    public Image TriangleRelatedImage
    {
        get
        {
            return _triangleRelatedImage;
        }
    }

    public Image LinesRelatedImage
    {
        get
        {
            return _linesRelatedImage;
        }
    }

    public Image DotsRelatedImage
    {
        get
        {
            return _dotsRelatedImage;
        }
    }

    public Image RedRelatedImage
    {
        get
        {
            return _redRelatedImage;
        }
    }

    public Image GreenRelatedImage
    {
        get
        {
            return _greenRelatedImage;
        }
    }

    public Image BlueRelatedImage
    {
        get
        {
            return _blueRelatedImage;
        }
    }

    public InputField GuestNameInputField
    {
        get
        {
            return _guestNameInputField;
        }
    }

    public InputField InstructionsInputField
    {
        get
        {
            return _instructionsInputField;
        }
    }

    public Button SubmitButton
    {
        get
        {
            return _submitButton;
        }
    }
}
