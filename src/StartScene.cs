using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start screen, sets up which inital varibales
/// would like the user to start the main plane simulation.
/// </summary>
public class StartScene : MonoBehaviour
{

    //Start Scene GUI
    string xplane = "40000"; //arbritary defaults
    string yplane = "12000";
    string xrocket = "0";
    string yrocket = "0";
    string vt = "1000";
    string vm = "3000";
    string xnp = "3";
    string xnt = "0";
    string hedeg = "0";
    string scale = "100";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// GUI which saves user entry, which then can be used in a simulation.
    /// </summary>
    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 1000, 100), "Plane initial positions: ");
        xplane = GUI.TextField(new Rect(150, 10, 100, 20), xplane);
        yplane = GUI.TextField(new Rect(255, 10, 100, 20), yplane);

        GUI.Label(new Rect(10, 35, 1000, 100), "Rocket initial positions: ");
        xrocket = GUI.TextField(new Rect(150, 35, 100, 20), xrocket);
        yrocket = GUI.TextField(new Rect(255, 35, 100, 20), yrocket);

        GUI.Label(new Rect(10, 60, 1000, 100), "vt");
        vt = GUI.TextField(new Rect(150, 60, 100, 20), vt);

        GUI.Label(new Rect(10, 85, 1000, 100), "vm");
        vm = GUI.TextField(new Rect(150, 85, 100, 20), vm);

        GUI.Label(new Rect(10, 110, 1000, 100), "xnp");
        xnp = GUI.TextField(new Rect(150, 110, 100, 20), xnp);

        GUI.Label(new Rect(10, 135, 1000, 100), "xnt");
        xnt = GUI.TextField(new Rect(150, 135, 100, 20), xnt);

        GUI.Label(new Rect(10, 160, 1000, 100), "hedeg");
        hedeg = GUI.TextField(new Rect(150, 160, 100, 20), hedeg);

        GUI.Label(new Rect(10, 185, 1000, 100), "scale");
        scale = GUI.TextField(new Rect(150, 185, 100, 20), scale);


        if (GUI.Button(new Rect(10, 200, 100, 50), "Start")) //Start button which only stores variables
        {
            // float.Parse throws on any text that is not a number, and then the scene does not
            // change.
            PlayerPrefs.SetFloat("rt2", float.Parse(yplane));
            PlayerPrefs.SetFloat("rt1", float.Parse(xplane));
            PlayerPrefs.SetFloat("rm2", float.Parse(yrocket));
            PlayerPrefs.SetFloat("rm1", float.Parse(xrocket));
            PlayerPrefs.SetFloat("vt", float.Parse(vt));
            PlayerPrefs.SetFloat("vm", float.Parse(vm));
            PlayerPrefs.SetFloat("xnp", float.Parse(xnp));
            PlayerPrefs.SetFloat("xnt", float.Parse(xnt));
            PlayerPrefs.SetFloat("hedeg", float.Parse(hedeg));
            PlayerPrefs.SetFloat("scale", float.Parse(scale));
            SceneManager.LoadScene("mainScene");
        }




    }
}
