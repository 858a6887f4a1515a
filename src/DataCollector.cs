using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

using System.Globalization;

/// <summary>
/// The main script that runs the Plane and Rocket Simulation
/// which saves the data for a simulation and takes into account
/// user input
/// </summary>
public class DataCollector : MonoBehaviour
{

    //variables declared for calculations using F90 source code

    // List to be used for CSV exporting in the end, holds most important variables
    private List<string[]> list;

    // Plane Variables
    private double vm; // velocity of missile (rocket)
    /// <summary>
    /// Every field below is a double so the guidance maths stays in double precision; only the
    /// transforms use float.
    /// </summary>
    private double vt; // velocity of target (plane)

    private double xnt;// normal turn command. ie left key by the user
    private double hedeg;//rocket angle start from 
    private double xnp;//launch gain

    // Rocket variables
    private double rm1;
    private double rm2;

    // Plane Variables
    private double rt1;// x held by plane
    private double rt2;// y held by plane

    //initialise to determine movement and angle
    private double beta;//the angle clockwise with north
    private double vt1;//velocity with x
    private double vt2;// with y
    private double he;
    private double t; //delta time
    private double s; //sample time delta
    private double rtm1; //(xtargetmissile - xrocket)
    private double rtm2;//(ytargetmissile - yrocket)
    private double rtm;//this is the target missile distance calc/ magnitude
    private double xlam;// x lambda used for angle calc in plane movement
    private double xlead; //leading snsro
    private double thet; //angle from guidance
    private double vm1; //velocity missile x
    private double vm2;//velocity missile y
    private double vtm1;//relative velocity
    private double vtm2; //relative velocity
    private double vc; //closing velocity, needs to be less than 0
    private double betaold; //trajectory
    private double rt1old; //trajectory  
    private double rt2old; //trajectory
    private double rm1old; //trajectory
    private double rm2old;//trajectory
    private double vm1old;//trajectory
    private double vm2old;//trajectory
    private double betad; //change in direction of beta per period of time
    private double am1; //acceleration rocket x
    private double am2;//acceleration rocket y
    private double xlamd;//change in lamda guidance over time
    private double xnc; // normal changing direction(adjust course of rocket)
    private double h; // dynamic sampling stepmost important for accuracy but really slow
    /// <summary>
    /// Guidance units are world units times scale; a scale of 100 puts a plane at 40000 at x = 400
    /// in the scene.
    /// </summary>
    private float scale;//relationship between unity world and f90, want easy see movement

    private System.DateTime t0;//timer
    private bool showWindow;
    private bool firstShow;
    private bool cameraMoveX; //dynamic camera
    private bool cameraMoveY;//dynamic camera

    //GameObjects used to track the plane and rocket position in the game scene
    public GameObject plane;
    public GameObject rocket;
    public GameObject maincamera;

    //new variabels for calculating results

    private double oldXnc;
    private double totalXnc;
    private double finalRtm;
    private double totalTime;
    private double score;
    private double maxScore;



    // Start is called before the first frame update
    void Start()
    {
        // The time scale is reset here because the results window sets it to 0 and that value
        // survives scene reloads.
        UnityEngine.Time.timeScale = 1.0f;

        list = new List<string[]>();

        // Define Columns of CSV file

        list.Add(new string[] {"xplane", "yplane", 
        "xrocket", "yrocket", 
        "vc", 
        "xnc", "xnt", 
        "rtm",
        "time",
        "theta", "he", "lamda", "xlead", 
        "vm1", "vm2", "vt1", "vt2", 
        "rtm1", "rtm2", "rtm", "vtm1", "vtm2"});

        //Get user preferences from StartScene
        vm = PlayerPrefs.GetFloat("vm");
        vt = PlayerPrefs.GetFloat("vt");
        xnt = PlayerPrefs.GetFloat("xnt");
        xnp = PlayerPrefs.GetFloat("xnp");
        hedeg = PlayerPrefs.GetFloat("hedeg");
        rt1 = PlayerPrefs.GetFloat("rt1");
        rt2 = PlayerPrefs.GetFloat("rt2");
        rm1 = PlayerPrefs.GetFloat("rm1");
        rm2 = PlayerPrefs.GetFloat("rm2");
        // A missing scale key reads as 0, and the divisions below would then give infinite
        // positions.
        scale = PlayerPrefs.GetFloat("scale");

        //initalise variables for guidance system
        beta = 0.0;
        maxScore = 0;
        oldXnc = 0.0;
        totalXnc = 0;

        // Map f90 to Unity world scene
        plane.transform.position = new Vector3((float)rt1/scale, (float)rt2 / scale, 0);
        rocket.transform.position = new Vector3((float)rm1/scale, (float)rm2 / scale, 0);


        //move camera in between the f90 trajectory (started failed dynamic camera project)
        float diff;
        diff = (Math.Abs(plane.transform.position.x - rocket.transform.position.x))/2f;
        maincamera.transform.position = new Vector3(diff, plane.transform.position.y, -1 * (diff + 20));

        // The object found by the name "Plane" is placed relative to the plane and rocket; the 950
        // offsets are in scene units.
        GameObject.Find("Plane").transform.position= new Vector3(plane.transform.position.x-950, rocket.transform.position.y + 950, 20);

        /*  used for result subscreen */
        t0 = System.DateTime.Now; 

        showWindow = false;
        firstShow = true;

        cameraMoveX = false;
        cameraMoveY = false;
        

    }

    // FixedUpdate is called once per physics step of fixedDeltaTime
    void FixedUpdate()
    {
        // controls f90 plane down pass GUI
        // get keyboard input axis, and apply to the normal command
        if (showWindow == false)
        {//update plane
            // The Vertical input axis adds to the turn command a little each step, so holding a
            // key makes the turn steadily tighter.
            xnt = xnt + Input.GetAxis("Vertical") / 100 * Time.fixedDeltaTime;
            // Beta is in degrees here; it is converted to radians with pi/180 just below.
            beta = beta + xnt;
            double vtx = vt * Math.Cos(beta * (Math.PI / 180));
            double vty = vt * Math.Sin(beta * (Math.PI / 180));
            // The X velocity is negated to match vt1 = -vt cos(beta), so at beta 0 the plane flies
            // toward -x.
            plane.transform.position = plane.transform.position + new Vector3(-1f * ((float)vtx / scale) * Time.fixedDeltaTime, (float)vty / scale * Time.fixedDeltaTime, 0);
            plane.transform.Find("Body").eulerAngles = new Vector3((float)(-1.0f * beta), -90, 0);
            adjustCamera();
            // Rt1 and rt2 are converted back to guidance units after the move so that the guidance
            // step sees the new plane position.
            rt1 = plane.transform.position.x * scale; //*scale since the unity world is not same distance is F90 code
            rt2 = plane.transform.position.y * scale;

            //in order to record the end location, a sample is required before the missle hits the turget
            guidanceSimulation();//a; falso update missile
            rocket.transform.position = new Vector3((float)rm1/scale, (float)rm2/scale, 0);
            rocket.transform.eulerAngles = new Vector3((float)adjustRocketrotation(), 90, -90);

            // Trapezoid rule: the average of this step's and last step's xnc, times the step, is
            // added to the total effort.
            double averageXnc = (xnc + oldXnc) / 2 * Time.fixedDeltaTime;
            totalXnc += averageXnc;
            oldXnc = xnc;

            // Add data to be saved at each step to list
            list.Add(new string[]{rt1.ToString(),rt2.ToString(),
            rm1.ToString(),
            rm2.ToString(), vc.ToString(), 
            xnc.ToString(),
            (xnt*30).ToString(),
            rtm.ToString(), (System.DateTime.Now - t0).TotalSeconds.ToString(),
            thet.ToString(),he.ToString(), xlam.ToString(), xlead.ToString(),
            vm1.ToString(), vm2.ToString(), vt1.ToString(), vt2.ToString(),
            rtm1.ToString(), rtm2.ToString(), rtm.ToString(), vtm1.ToString(), vtm2.ToString()});
            UnityEngine.Debug.Log(vc);
            // The run ends when the missile stops closing or comes within 100 guidance units; this
            // sets showWindow and stops all updates.
            if (vc <= 0 || rtm <= 100)//end simiulation
            {
                showWindow = true;
            }

        }

        
    }

    public double getXnt()//used for gui screen
    {
        return xnt;
    }

    private void OnGUI()
    {
        if (showWindow)//for inside here only once
        {
            if (firstShow)//gets values to put on gui
            {
                updateWindowVars();
                firstShow = false;
            }
            // A timeScale of 0 freezes time-based motion while the results window is open.
            UnityEngine.Time.timeScale = 0;
            GUI.Window(0, new Rect(20, 20, 700, 400), doMyWindow, "my Window");//create sub window to display scores
        }
    }



    private void doMyWindow(int windowID)//for gui sub window fucntinallity
    {
        GUI.Label(new Rect(10, 20, 1000, 200), "RTM: " + finalRtm);
        GUI.Label(new Rect(10, 50, 1000, 200), "XNC: " + totalXnc);
        GUI.Label(new Rect(10, 80, 1000, 200), "Time: " + totalTime);
        GUI.Label(new Rect(10, 110, 1000, 200), "Current Score: " + score);
        GUI.Label(new Rect(10, 140, 1000, 200), "Max Score: " + maxScore);
        GUI.Label(new Rect(10, 170, 1000, 200), "Saved file path: " + Application.dataPath + "/Results");

        if (GUI.Button(new Rect(10, 200, 100, 20), "Save"))
        {
            saveResults();
            SceneManager.LoadScene("StartScene");
        }
        if (GUI.Button(new Rect(10, 230, 100, 20), "Cancel"))
        {
            SceneManager.LoadScene("StartScene");
        }
    }

    /// <summary>
    /// Lower is better: effort/10 + seconds, so a total xnc of 500 over 12 s scores 62. RTM is
    /// passed in but not used.
    /// </summary>
    private double getScore(double XNC, double RTM, double time)
    {
        return Math.Abs(XNC)/10 + time;
    }

    private void getMaxScore()
    {
        string spath = "max_score";
        string path = Application.dataPath + "/Results/" + spath; 
        if (File.Exists(path) == false)
        {
            maxScore = 0;
        }
        else
        {
            StreamReader myStreamReader = new StreamReader(path);
            // The file's first line must be a number, or Double.Parse throws.
            maxScore = Double.Parse(myStreamReader.ReadLine());
            myStreamReader.Close();
        }
    }

    private void updateWindowVars()
    {
        int lengthArray = list.Count;
        totalTime = (System.DateTime.Now - t0).TotalSeconds;
        // Column 7 of the last row is rtm; row 0 is the header, so at least one step must have
        // been logged.
        finalRtm = Double.Parse(list[lengthArray -1][7]); //last values
        score = getScore(totalXnc, finalRtm, totalTime);
        getMaxScore();
    }

    public void saveResults()
    {
        // Lower is better: only scores at most the stored one are written, and a stored 0 means
        // there is no file yet.
        if(maxScore == 0 || score <= maxScore)
        {
            DirectoryInfo dir = new DirectoryInfo(Application.dataPath + "/Results/");//get the path each system uses to save data files
            if (!dir.Exists)
            {
                dir.Create();
            }
            // Every file in Results is deleted first, so only the newest saved run and its
            // max_score are kept.
            foreach (FileInfo file in dir.GetFiles())//delete the previous result files
            {
                file.Delete();
            }
            maxScore = score;
            DateTime timeNow = DateTime.Now;//get different file name each time saved
            string dt = timeNow.ToString("dd-MM-yyyy-HHmmss");
            string sPath = "/Results/" + dt + ".csv";
            string path = Application.dataPath + sPath;

            string delimiter = ",";
            // The current culture's list separator replaces the comma, so a CSV written under a
            // culture that uses ";" matches that culture's number format.
            delimiter = CultureInfo.CurrentCulture.TextInfo.ListSeparator;//uses local system dependant seperator


            var sb = new StringBuilder();
            int length = list.Count;

            UnityEngine.Debug.Log("length of list: " + length);
            for (int i = 0; i < length; i++)//print values into csv file with this breack structure
            {
                sb.AppendLine(string.Join(delimiter, list[i]));//each entry will be a new line in the file
            }
            StreamWriter stream = new StreamWriter(path, true);

            stream.WriteLine(sb);
            stream.Close();

            sPath = "max_score";
            path = Application.dataPath + "/Results/" + sPath;
            stream = new StreamWriter(path);
            stream.WriteLine(maxScore.ToString());

            stream.Close();
        }

    }

    /* this section is the main logic of the simulation
    plane is initialised with velcoty and missile found through closing velocity
    formula, using vector algebra
    */

    private void guidanceSimulation()
    {
        // Beta is kept in degrees in this class, unlike Calculator, so it is converted to radians
        // here.
        double x = beta * (Math.PI / 180);//gets raidian
        vt1 = -vt * Math.Cos(x); //vx of target
        vt2 = vt * Math.Sin(x); //vy of target
        he = hedeg / 57.3; //initalise
        rtm1 = rt1 - rm1;
        rtm2 = rt2 - rm2;
        rtm = Math.Sqrt(rtm1 * rtm1 + rtm2 * rtm2);//magnitude
        xlam = Math.Atan2(rtm2, rtm1); //get angle of target wearing
        xlead = Math.Asin(vt * Math.Sin(x + xlam) / vm); //turn towards target, leading same to back of target
        thet = xlam + xlead;// new direction to clock up with north
        vm1 = vm * Math.Cos(thet + he); //seperates velocity of rocket
        vm2 = vm * Math.Sin(thet + he); //seperates velocity of rocket
        vtm1 = vt1 - vm1;//form relative velocity
        vtm2 = vt2 - vm2;//form relative velocity
        vc = -(rtm1 * vtm1 + rtm2 * vtm2) / rtm;//how fast the rocket and target are close, needs to be -ve
        //if one of the velocities is 0, then the target hit, therefore the condtion is used to
        //indicate the end of the simulation or safety net in case it overshoots

        xlamd = (rtm1 * vtm2 - rtm2 * vtm1) / (rtm * rtm);//line of sight rate
        xnc = xnp * vc * xlamd;
        // The missile moves by fixedDeltaTime every FixedUpdate, one physics step.
        rm1 = rm1 + Time.fixedDeltaTime * vm1;// x pos updated for next sample
        rm2 = rm2 + Time.fixedDeltaTime * vm2;//make missile move
    }

    //the angle of the rocket is not as simple as the x and y component wrt time
    //this had to accomodate for the change in quadrants, which is what this function does
    private double adjustRocketrotation()
    {
        double angleTheta = Math.Atan2(rt2 - rm2, rt1 - rm1);
        // Atan2 returns (-pi, pi]; negative angles have 360 degrees added so they fall in 180-360,
        // and the result is returned as 360 minus that angle.
        if (angleTheta > -Math.PI && angleTheta < 0)//condtions/mini proof to check if math.A2 is correct
        {
            //in this range math.A2 is negative and so need to convert to 180-360
            angleTheta = angleTheta * 180 / Math.PI;
            angleTheta += 360;
        }
        else
        {
            //no need to change angle anything else is becuase angleTheta is already positive
            angleTheta = angleTheta * 180 / Math.PI;//convert in degrees
        }
        return (360 - angleTheta);
    }


    /* This function moves the camera between the 
    starting position of the flying plane and the firing 
    end of the missile, when the plane or missile move out of the current camera frame
    the camera adjusts so it is always looking from behind and above*/

    public void adjustCamera()
    {
        // Once either flag is set it stays set, so the camera keeps following on that axis for the
        // rest of the run.
        if (plane.transform.position.x <= maincamera.transform.position.x)
        {
            cameraMoveX = true;
        }

        if (plane.transform.position.y >= maincamera.transform.position.y)
        {
            cameraMoveY = true;
        }

        if (cameraMoveX == true)
        {
            maincamera.transform.position = new Vector3(plane.transform.position.x,
           maincamera.transform.position.y, maincamera.transform.position.z);
        }

        if (cameraMoveY == true)
        {
            maincamera.transform.position = new Vector3(maincamera.transform.position.x,
            plane.transform.position.y, maincamera.transform.position.z);
        }

    }



}
