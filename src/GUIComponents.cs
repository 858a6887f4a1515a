using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Display help in reference to 
/// DataCollector.cs
/// </summary>
public class GUIComponents : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject plane;
    public GameObject rocket;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    private void OnGUI()
    {
        //code to display locations and buttons

        string positionStringP = string.Format("Plane location: {0:0.00} {1:0.00}", plane.GetComponent<Transform>().position.x, plane.GetComponent<Transform>().position.y);
        string positionStringR = string.Format("Rocket location: {0:0.00} {1:0.00}", rocket.GetComponent<Transform>().position.x, rocket.GetComponent<Transform>().position.y);
        // This relies on a scene object named "DataCollector" that has a DataCollector component;
        // Find runs every GUI event.
        string xntString = string.Format("Plane Xnt: {0:0.00}", GameObject.Find("DataCollector").GetComponent<DataCollector>().getXnt()*30);

        GUIStyle colourStyle = new GUIStyle();
        colourStyle.normal.textColor = Color.red;

        GUI.Label(new Rect(0, 0, 200, 100), positionStringP, colourStyle);
        GUI.Label(new Rect(300, 0, 200, 100), positionStringR, colourStyle);
        GUI.Label(new Rect(0, 20, 200, 100), xntString, colourStyle);


        // Exit saves through the same max-score check, so a run is written only if its score is at
        // most the stored one.
        if (GUI.Button(new Rect(600, 0, 100, 100), "Exit"))//exit button (useful to speed up results csv)
        {
            UnityEngine.Debug.Log("Exit Button Pressed");
            GameObject.Find("DataCollector").GetComponent<DataCollector>().saveResults();

            SceneManager.LoadScene("StartScene");
        }
    }

}
