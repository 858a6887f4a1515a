using UnityEngine;
using UnityEngine.UI;//Imports the unity user interface
using System;//Imports all the c# libaries for Math namespace
using System.Linq;
using System.Text;



/// <summary>
/// This script replicates the original Fortran code and serves as another gateway
/// to check for accuracy. 
/// </summary>
public class Calculator : MonoBehaviour
{
    /// <summary>
    /// Inputs are read in Start from the PlayerPrefs floats that StartScene stores; everything below
    /// is recomputed from them.
    /// </summary>
    public double vm;
    public double vt;
    public double xnt;
    public double hedeg;
    public double xnp;

    public double rm1;
    public double rm2;
    public double rt1;
    public double rt2;
    //initialise
    public double beta; //the bearing in radians of the target, offset from the north
    public double vt1; //x component of velocity vector target
    public double vt2; //y component of velocity vector target
    public double he;
    public double t; //elapsed time
    public double s; //deltaTime sample
    public double rtm1; //xtarget - xmissile relative position
    public double rtm2; //ytarget - ymissile relative position
    public double rtm; //distance to target, magnitude
    public double xlam;
    public double xlead;
    public double thet;
    public double vm1; //vx of missile
    public double vm2; //vy of missile
    public double vtm1; //relative velocity x
    public double vtm2; //relative velocity y
    public double vc; //closing velocity
    public double betaold;
    public double rt1old;
    public double rt2old;
    public double rm1old;
    public double rm2old;
    public double vm1old;
    public double vm2old;
    public double betad;
    public double am1; //missile acceleration x
    public double am2; //missile acceleration y
    public double xlamd;
    public double xnc; //normal command for changing course
    public double h; //step

    public GameObject plane;
    public GameObject rocket;

    // Start is called before the first frame update
    void Start()
    {
        vm = PlayerPrefs.GetFloat("vm");
        vt = PlayerPrefs.GetFloat("vt");
        xnt = PlayerPrefs.GetFloat("xnt");
        xnp = PlayerPrefs.GetFloat("xnp");
        hedeg = PlayerPrefs.GetFloat("hedeg");
        rt1 = PlayerPrefs.GetFloat("rt1");
        rt2 = PlayerPrefs.GetFloat("rt2");
        rm1 = PlayerPrefs.GetFloat("rm1");
        rm2 = PlayerPrefs.GetFloat("rm2");

        plane.transform.position = new Vector3((float)rt1, (float)rt2, 0);
        rocket.transform.position = new Vector3((float)rm1, (float)rm2, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The plane's current transform is taken as the target position, so whatever moves the
        // plane drives the missile each frame.
        rt1 = plane.transform.position.x;
        rt2 = plane.transform.position.y;
        calcLocation();

        plane.transform.position = new Vector3((float)rt1, (float)rt2, 0);
        rocket.transform.position = new Vector3((float)rm1, (float)rm2, 0);
    }

    /* this section is the main logic of the simulation
    flying plane is initialised with velcoty and missile found through closing velocity
    formula, using vector algebra
    */
    void calcLocation()
    {
        // Every call resets beta, time and the lead geometry, so the missile restarts its launch
        // solution from the current positions each frame.
        beta = 0.0;//agnle from start
        vt1 = -vt * Math.Cos(beta);//velocity sperated into components
        vt2 = vt * Math.Sin(beta);
        // 57.3 is roughly degrees per radian, so 90 degrees gives about 1.571 radians.
        he = hedeg / 57.3; //initalise
        t = 0.0f;
        s = 0.0f;
        rtm1 = rt1 - rm1;
        rtm2 = rt2 - rm2;
        rtm = Math.Sqrt(rtm1 * rtm1 + rtm2 * rtm2);//magnitude
        xlam = Math.Atan2(rtm2, rtm1);//angle of target wearing
        // Asin needs its argument in [-1, 1]; if vt is greater than vm this can give NaN.
        xlead = Math.Asin(vt * Math.Sin(beta + xlam) / vm);//angle required to lead the target
        thet = xlam + xlead; //total angle turning
        vm1 = vm * Math.Cos(thet + he);//velocity components of missile
        vm2 = vm * Math.Sin(thet + he);
        vtm1 = vt1 - vm1;//get relative velocity
        vtm2 = vt2 - vm2;
        // vc is the negative rate of change of range, so it stays positive while the missile is
        // closing.
        vc = -(rtm1 * vtm1 + rtm2 * vtm2) / rtm;//closing 
        // The loop runs until the next 0.1 s sample, or until vc turns negative, meaning closest
        // approach, so each frame moves the plane and missile on by one sample.
        while (vc >= 0)
        {
            // Below 1000 units the step is 50 times smaller, 0.0002 against 0.01, to resolve the
            // fast final approach.
            if (rtm < 1000)//sample higher around the fast moving rocket
            {
                h = 0.0002;
            }
            else
            {
                h = 0.01;
            }  
            // The values from the start of the step are kept for the second-order average in pass
            // 2.
            betaold = beta;
            rt1old = rt1;
            rt2old = rt2;
            rm1old = rm1;
            rm2old = rm2;
            vm1old = vm1;
            vm2old = vm2;

            //each step moves the plane and rocket
            for (int i = 1; i <= 2; i++)
            {
                //update the vectors
                rtm1 = rt1 - rm1;
                rtm2 = rt2 - rm2;
                rtm = Math.Sqrt(rtm1 * rtm1 + rtm2 * rtm2);
                vtm1 = vt1 - vm1;
                vtm2 = vt2 - vm2;
                vc = -(rtm1 * vtm1 + rtm2 * vtm2) / rtm;
                xlam = Math.Atan2(rtm2, rtm1);
                // This is the line-of-sight rate, the cross product of relative position and
                // relative velocity divided by range squared.
                xlamd = (rtm1 * vtm2 - rtm2 * vtm1) / (rtm * rtm);
                // Proportional navigation: the commanded acceleration is gain times closing speed
                // times line-of-sight rate, applied perpendicular to the line of sight below.
                xnc = xnp * vc * xlamd;
                am1 = -xnc * Math.Sin(xlam);
                am2 = xnc * Math.Cos(xlam);
                vt1 =  -vt * Math.Cos(beta);//flying plane simulations in trajectory path
                vt2 = vt * Math.Sin(beta);
                betad = xnt / vt;
                // Pass 1 is an Euler predictor; pass 2 averages the old value with the predicted
                // value plus one more step, which is second-order Runge-Kutta.
                if (i == 1)
                {
                    beta += h * betad;
                    rt1 += h * vt1;
                    rt2 += h * vt2;
                    rm1 += h * vm1;
                    rm2 += h * vm2;
                    vm1 += h * am1;
                    vm2 += h * am2;
                    t += h;
                }
                else if (i == 2)
                {
                    beta = 0.5 * (betaold + beta + h * betad);
                    rt1 = 0.5 * (rt1old + rt1 + h * vt1);
                    rt2 = 0.5 * (rt2old + rt2 + h * vt2);
                    rm1 = 0.5 * (rm1old + rm1 + h * vm1);
                    rm2 = 0.5 * (rm2old + rm2 + h * vm2);
                    vm1 = 0.5 * (vm1old + vm1 + h * am1);
                    vm2 = 0.5 * (vm2old + vm2 + h * am2);
                    s += h;
                    // A threshold just under 0.1 lets accumulated float steps, such as ten steps
                    // of 0.01, still reach the sample point.
                    if (s >= 0.09999)//prevent rounding errors
                    {
                        s = 0.0;
                        return;
                    }
                }
            }
        }
    }
}
