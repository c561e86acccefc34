using UnityEngine;

public class PersistanceController : MonoBehaviour
{
    /// <summary>
    /// Save this instance.
    /// </summary>
    public static void Save()
    {
        // The setters below only stage values; this call is what writes them to disk right away.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Checks if a specific key has been saved or not.
    /// </summary>
    /// <param name="pKey">P key.</param>
    public static bool HasBeenSaved(string pKey)
    {
        return PlayerPrefs.HasKey(pKey);
    }

    /// <summary>
    /// Save a specific item.
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pValue">P value.</param>
    public static void SaveItem(string pKey, int pValue)
    {
        PlayerPrefs.SetInt(pKey, pValue);
    }

    /// <summary>
    /// Save a specific item.
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pValue">P value.</param>
    public static void SaveItem(string pKey, float pValue)
    {
        PlayerPrefs.SetFloat(pKey, pValue);
    }

    /// <summary>
    /// Save a specific item.
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pValue">P value.</param>
    public static void SaveItem(string pKey, string pValue)
    {
        PlayerPrefs.SetString(pKey, pValue);
    }

    /// <summary>
    /// Gets an saved item by key. Return default if key does not exist.
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="pKey">P key.</param>
    /// <param name="pDefault">P default.</param>
    public static int GetIntValue(string pKey, int pDefault)
    {
        return PlayerPrefs.GetInt(pKey, pDefault);
    }

    /// <summary>
    /// Gets an saved item by key. Return default if key does not exist.
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="pKey">P key.</param>
    /// <param name="pDefault">P default.</param>
    public static float GetFloatValue(string pKey, float pDefault)
    {
        return PlayerPrefs.GetFloat(pKey, pDefault);
    }

    /// <summary>
    /// Gets an saved item by key. Return default if key does not exist.
    /// </summary>
    /// <returns>The value.</returns>
    /// <param name="pKey">P key.</param>
    /// <param name="pDefault">P default.</param>
    public static string GetStringValue(string pKey, string pDefault)
    {
        return PlayerPrefs.GetString(pKey, pDefault);
    }


    // LEVEL KEYS
    private static string GUEST_NAME_KEY = "GuestKey";
    /// <summary>
    /// Returned only while the key has never been written; a saved empty string is returned as it
    /// is.
    /// </summary>
    private static string GUEST_NAME_DEFAULT = "No one";
    private static string INSTRUCTIONS_KEY = "InstructionsKey";
    /// <summary>
    /// Shown until instructions are first saved from the menu.
    /// </summary>
    private static string INSTRUCTIONS_DEFAULT = "Match shape. Match color. Match pattern.";

    public static void SaveGuestName(string pGuestName)
    {
        // Saving does not flush to disk; call Save for that.
        SaveItem(GUEST_NAME_KEY, pGuestName);
    }

    public static void SaveInstructions(string pInstructions)
    {
        SaveItem(INSTRUCTIONS_KEY, pInstructions);
    }

    public static string GetGuestName()
    {
        return GetStringValue(GUEST_NAME_KEY, GUEST_NAME_DEFAULT);
    }

    public static string GetInstructions()
    {
        return GetStringValue(INSTRUCTIONS_KEY, INSTRUCTIONS_DEFAULT);
    }
}
