using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ScoreManager : MonoBehaviour
{
	public static int NUMBER_OF_SHAPES = 3;
	public static int NUMBER_OF_FILLS = 2;
	public static int NUMBER_OF_COLORS = 3;
    /// <summary>
    /// Each rule string holds pairs of digits: the even position is the value, and the odd position
    /// after it is the partner that counts as a match. "001122" means each shape matches itself.
    /// </summary>
    private const string DEFAULT_SHAPE_RULES = "001122";
    private const string DEFAULT_FILL_RULES = "0011";
    private const string DEFAULT_COLOR_RULES = "001122";

    private const string SHAPE_RULES_KEY = "ShapeRules";
    private const string FILL_RULES_KEY = "FillRules";
    private const string COLOR_RULES_KEY = "ColorRules";

    private enum ResultType
    {
        None,
        Good,
        Bad
    }

    private static ScoreManager _instance;
    public static ScoreManager Instance
    {
        get { return _instance; }
    }

    [SerializeField]
    private Text _correctMatchesText;

    [SerializeField]
    private Text _incorrectMatchesText;

    [SerializeField]
    private BoardGenerator _boardGenerator;

    private int _correctMatches;
    private int _incorrectMatches;
    private int _matchesDone;
    private string _currentShapeRules = string.Empty;
    private string _currentFillRules = string.Empty;
    private string _currentColorRules = string.Empty;

    // Use this for initialization
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // A later duplicate removes its whole GameObject, so only the first instance keeps
            // serving Instance.
            Destroy (this.gameObject);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets all statistics pertaining to a game and press.
    /// </summary>
    public void ResetScore()
    {
        // get the new rules
        RefreshSavedRules();

        // reset score
        _matchesDone = 0;
        _correctMatches = 0;
        _incorrectMatches = 0;
    }

    /// <summary>
    /// Gets the percentage of correct matches.
    /// </summary>
    /// <returns>The score percent.</returns>
    public int GetScorePercent()
    {
        int percent = 0;
        if (_correctMatches + _incorrectMatches > 0)
        {
            // Rounded to a whole percent. For example, 7 good and 2 bad gives 7/9, which rounds to
            // 78. When nothing has been scored, the result is 0.
            percent = Mathf.RoundToInt((float)_correctMatches / (_correctMatches + _incorrectMatches) * 100);
        }

        return percent;
    }

    /// <summary>
    /// Registers the connection, checks for matches and handles scoring, deletion of shapes and ending the game when
    /// all matches have been made.
    /// </summary>
    /// <param name="pShapeOne">P shape one.</param>
    /// <param name="pShapeTwo">P shape two.</param>
    public void RegisterConnection(DynamicShape pShapeOne, DynamicShape pShapeTwo, LineConnector pLine)
    {
        // Each connection scores three checks, and every check counts as either good or bad. A
        // connection therefore always adds exactly 3 to the totals.
        int correctMatches = 0;
        int incorrectMatches = 0;

        // CHECK SHAPE
        if (EvaluateShape(pShapeOne.ShapeType, pShapeTwo.ShapeType) == ResultType.Good)
        {
            correctMatches++;
        }
        else
        {
            incorrectMatches++;
        }

        // CHECK FILL
        if (EvaluateFill(pShapeOne.FillType, pShapeTwo.FillType) == ResultType.Good)
        {
            correctMatches++;
        }
        else
        {
            incorrectMatches++;
        }

        // CHECK COLOR
        if (EvaluateColor(pShapeOne.ColorType, pShapeTwo.ColorType) == ResultType.Good)
        {
            correctMatches++;
        }
        else
        {
            incorrectMatches++;
        }

        HandleScore(correctMatches, incorrectMatches);

        // regardless of the matches, delete shapes and line
        Destroy (pShapeOne.gameObject);
        Destroy (pShapeTwo.gameObject);
        Destroy (pLine.gameObject);

        _matchesDone++;

        // The game ends once pairs made reach half the board's element count. With integer
        // division, an odd count like 9 ends after 4 pairs.
        if (_matchesDone >= _boardGenerator.GetNumberElements() / 2)
        {
            // go to the score menu
            MainMenuController.Instance.ChangeState(MenuScoreState.STATE_NAME);
        }
    }

    private void HandleScore(int pCorrect, int pIncorrect)
    {
        _correctMatches += pCorrect;
        _incorrectMatches += pIncorrect;

        // These labels show the last connection's counts, not the running totals.
        _correctMatchesText.text = pCorrect.ToString();
        _incorrectMatchesText.text = pIncorrect.ToString();
    }

    private ResultType EvaluateShape(DynamicShape.Shape pShapeOne, DynamicShape.Shape pShapeTwo)
    {
        // WE KNOW THE FIRST ONE IS 1 + THEIR NUMBER WHILE THE SECOND ELEMENT IS THE FIRST PART OF THE ARRAY
        int i = (int)pShapeOne * 2;

        // THIS WILL TAKE AN ARRAY LIKE [FIRST, RULE, SECOND, RULE]
        string rule = _currentShapeRules.Substring (i + 1, 1);
        // The rule strings must hold only digits and cover every enum value, or Substring or Parse
        // throws here.
        int rel = int.Parse(rule);

        if (rel == (int)pShapeTwo)
        {
            return ResultType.Good;
        }

        return ResultType.Bad;
    }

    private ResultType EvaluateFill(DynamicShape.Fill pFillOne, DynamicShape.Fill pFillTwo)
    {
        // WE KNOW THE FIRST ONE IS 1 + THEIR NUMBER WHILE THE SECOND ELEMENT IS THE FIRST PART OF THE ARRAY
        int i = (int)pFillOne * 2;

        // THIS WILL TAKE AN ARRAY LIKE [FIRST, RULE, SECOND, RULE]
        string rule = _currentFillRules.Substring (i + 1, 1);
        int rel = int.Parse(rule);

        if (rel == (int)pFillTwo)
        {
            return ResultType.Good;
        }

        return ResultType.Bad;
    }

    private ResultType EvaluateColor(DynamicShape.OutlineColor pColorOne, DynamicShape.OutlineColor pColorTwo)
    {
        // WE KNOW THE FIRST ONE IS 1 + THEIR NUMBER WHILE THE SECOND ELEMENT IS THE FIRST PART OF THE ARRAY
        int i = (int)pColorOne * 2;

        // THIS WILL TAKE AN ARRAY LIKE [FIRST, RULE, SECOND, RULE]
        string rule = _currentColorRules.Substring (i + 1, 1);
        int rel = int.Parse(rule);

        if (rel == (int)pColorTwo)
        {
            return ResultType.Good;
        }

        return ResultType.Bad;
    }

    /// <summary>
    /// Gets the rules that are in this moment inside the persistance controller, or just the default if nothing existed
    /// before.
    /// </summary>
    private void RefreshSavedRules()
    {
        _currentShapeRules = GetCurrentShapeRules();
        _currentFillRules = GetCurrentFillRules();
        _currentColorRules = GetCurrentColorRules();
    }

    private string GetCurrentShapeRules()
    {
        return PersistanceController.GetStringValue(SHAPE_RULES_KEY, DEFAULT_SHAPE_RULES);
    }

    private string GetCurrentFillRules()
    {
        return PersistanceController.GetStringValue(FILL_RULES_KEY, DEFAULT_FILL_RULES);
    }

    private string GetCurrentColorRules()
    {
        return PersistanceController.GetStringValue(COLOR_RULES_KEY, DEFAULT_COLOR_RULES);
    }

    /// <summary>
    /// Selects a random rule type from all available, then changes this value for the cached one.
    /// </summary>
    public void RandomizeSingleRuleAndSave()
    {
        PrintRules();
        RandomizeSingleRule();
        PrintRules();
        // Saving here is what lets the next ResetScore load the changed rule.
        SaveRules();
    }

    private void PrintRules()
    {
        Debug.Log("_currentShapeRules: " + _currentShapeRules);
        Debug.Log("_currentFillRules: " + _currentFillRules);
        Debug.Log("_currentColorRules: " + _currentColorRules);
    }

    private void RandomizeSingleRule()
    {
        // 0 for shape rules
        // 1 for fill rules
        // 2 for color rules
        int selectRuleType = Random.Range(0, 3);

        if (selectRuleType == 0)
        {
            // select a shape, make sure we dont change the first one because that then would not be two shapes
            int selectShape = Random.Range(0, NUMBER_OF_SHAPES) * 2 + 1;
            // The new partner may equal the old one, in which case the rules stay the same.
            int newValue = Random.Range(0, NUMBER_OF_SHAPES);

            _currentShapeRules = ChangeCharInString(_currentShapeRules, selectShape, char.Parse(newValue.ToString()));
        }
        else if (selectRuleType == 1)
        {
            int selectFill = Random.Range(0, NUMBER_OF_FILLS) * 2 + 1;
            int newValue = Random.Range(0, NUMBER_OF_FILLS);

            _currentFillRules = ChangeCharInString(_currentFillRules, selectFill, char.Parse(newValue.ToString()));
        }
        else if (selectRuleType == 2)
        {
            int selectColor = Random.Range(0, NUMBER_OF_COLORS) * 2 + 1;
            int newValue = Random.Range(0, NUMBER_OF_COLORS);

            _currentColorRules = ChangeCharInString(_currentColorRules, selectColor, char.Parse(newValue.ToString()));
        }
    }

    private string ChangeCharInString(string pOriginal, int pPositionToChange, char pInsertedChar)
    {
        StringBuilder s = new StringBuilder(pOriginal);
        s[pPositionToChange] = pInsertedChar;

        return s.ToString();
    }

    /// <summary>
    /// Saves the local cached version of the rules to persistance.
    /// </summary>
    private void SaveRules()
    {
        PersistanceController.SaveItem(SHAPE_RULES_KEY, _currentShapeRules);
        PersistanceController.SaveItem(FILL_RULES_KEY, _currentFillRules);
        PersistanceController.SaveItem(COLOR_RULES_KEY, _currentColorRules);
    }

    public DynamicShape.Shape GetRespectiveShape(DynamicShape.Shape pShape)
    {
        int index = (int)pShape * 2;
        string shapeRule = _currentShapeRules.Substring(index + 1, 1);
        int intShape = int.Parse(shapeRule);

        return (DynamicShape.Shape)intShape;
    }

    public DynamicShape.Fill GetRespectiveFill(DynamicShape.Fill pFill)
    {
        int index = (int)pFill * 2;
        string fillRule = _currentFillRules.Substring(index + 1, 1);
        int intFill = int.Parse(fillRule);

        return (DynamicShape.Fill)intFill;
    }

    public DynamicShape.OutlineColor GetRespectiveColor(DynamicShape.OutlineColor pColor)
    {
        int index = (int)pColor * 2;
        string colorRule = _currentColorRules.Substring(index + 1, 1);
        int intColor = int.Parse(colorRule);

        return (DynamicShape.OutlineColor)intColor;
    }
}
