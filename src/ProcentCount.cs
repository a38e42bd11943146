/*
 * Shows the destroyed share of the level as a whole-number percentage, recomputed every frame from
 * GameManager's static current and total destruction counts.
 */
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ProcentCount : MonoBehaviour
{
    public Text procentText;

    // Use this for initialization
    void Start()
    {   
        
    }
    void Update()
    {
        // The result is stored back into a static field so that other scripts can read the same
        // percentage.
        GameManager.destructionProcent =  (GameManager.destructionobjectCurrent / GameManager.destructionObjectCount) * 100;
        // The cast drops the fraction rather than rounding it: 33.7 becomes "33%".
        procentText.text = (int)GameManager.destructionProcent + "%";
    }
}
