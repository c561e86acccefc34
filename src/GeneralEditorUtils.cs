/*
 * Declares a component type with no fields or methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GeneralEditorUtils : MonoBehaviour
{

}
