/*
 * Drives the player rover each frame: movement through the CharacterController, the walking
 * animation and quarter-turn rotation. Movement comes from the gamepad's motionSpeed when
 * instructionsScript.userInput is 0 and from the W, S, space, A and D keys otherwise; in gamepad
 * mode XInputTest sets turnLeft and turnRight itself. The exit walk and death take over from
 * input, and pause stops both motion and turning. Other scripts read curSpeed, havePager,
 * pageState1, pageState2 and isIntro from here.
 */
using UnityEngine;

/// <summary>
/// Start fetches the CharacterController with no null check, so the attribute keeps one on the
/// object.
/// </summary>
[RequireComponent (typeof(CharacterController))]
public class Rover : MonoBehaviour {
	// Use this for initialization
	void Start () 
    {
        xinputScript = GetComponent<XInputTest>();
        DEATHscript = GetComponent<DEATH>();
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
        consoleGUI = GameObject.Find("GUITest");
        consoleScript = consoleGUI.GetComponent<GuiScript>();
        consoleInstructionsViewer = GameObject.Find("ConsoleInstructionsView");
        instructionsScript = consoleInstructionsViewer.GetComponent<InstructionsViewer>();
	}
    
	//Main script loop
	void Update () 
    {
        // Cleared each frame so exit, death and pause leave it at 0; the zone scripts treat 0 as
        // standing still, even during the exit walk.
        curSpeed = 0;

        //walk rover forward on exit cutscene
        if(exit >= 1)
        {
            Vector3 moveDirection = transform.TransformDirection(Vector3.forward);
            controller.SimpleMove(moveDirection * speed);

            animator.SetBool("isWalking", true);
        }
        //if dying translate the player downward
        else if(DEATHscript.death > 0)
        {
            // Sinks one unit per frame, so the fall speed follows the frame rate.
            transform.Translate(0, -1, 0);
            animator.SetBool("isWalking", false);
        }
        else if (consoleScript.gamePaused)
        {
            animator.SetBool("isWalking", false); 
        }
        else
        {   
            //Listens for user movement input. Locks input while game is paused
            if (instructionsScript.userInput == 0)
            {
                //Move the Rover forward
                curSpeed = speed * xinputScript.motionSpeed;

                // Any nonzero value moves the rover, and a negative speed from pulling the stick
                // back moves it backward along its forward axis.
                if (curSpeed > 0.0f || curSpeed < 0.0f)
                {
                    //Move the Rover forward
                    Vector3 moveDirection = transform.TransformDirection(Vector3.forward);
                    controller.SimpleMove(moveDirection * curSpeed);

                    animator.SetBool("isWalking", true);
                }
                else
                {
                    animator.SetBool("isWalking", false); 
                }
            }
            else {
                // Move the Rover forward
                if (Input.GetKey("w"))
                {
                    //Move the rover forward at a run if spacebar held down
                    if (Input.GetKey("space"))
                    {
                        // A forward run is three times walk speed (6.0 with speed 2.0), while a
                        // backward run is only twice (4.0).
                        Debug.Log("Run forward!");

                        //run speed
                        curSpeed = speed * 3.0f;
                    }
                    else
                    {
                        Debug.Log("Walk forward!");

                        //walk speed
                        curSpeed = speed;
                    }
                    
                    Vector3 moveDirection = transform.TransformDirection(Vector3.forward);
                    controller.SimpleMove(moveDirection * curSpeed);

                    animator.SetBool("isWalking", true);
                }
                else if (Input.GetKey("s"))
                {
                    //Move the rover backwards at a run if spacebar held down
                    if (Input.GetKey("space"))
                    {
                        Debug.Log("Run back!");

                        //run speed
                        curSpeed = speed * 2.0f;
                    }
                    else
                    {
                        Debug.Log("Walk back!");

                        //walk speed
                        curSpeed = speed;
                    }

                    // Keyboard reverse uses Vector3.back with a positive curSpeed, whereas in
                    // gamepad mode curSpeed itself goes negative.
                    Vector3 moveDirection = transform.TransformDirection(Vector3.back);
                    controller.SimpleMove(moveDirection * curSpeed);

                    animator.SetBool("isWalking", true);
                }
                else
                {
                    curSpeed = 0;
                    animator.SetBool("isWalking", false); 
                }
                //Listens for turning input controls
                turnRight = (!Input.GetKey("a") && Input.GetKeyDown("d"));
                turnLeft = (Input.GetKeyDown("a") && !Input.GetKey("d"));

                //receive input from the user for page states
                if (havePager == true)
                {
                    //1 key is pageState1
                    if (Input.GetKey("1"))
                    {
                        // Each value is 1 only while its key is held; without havePager both keep
                        // their last values.
                        pageState1 = 1;
                    }
                    else
                    {
                        pageState1 = 0;
                    }
                    //2 key is pageState2
                    if (Input.GetKey("2"))
                    {
                        pageState2 = 1;
                    }
                    else
                    {
                        pageState2 = 0;
                    }
                }
            }
        }

        rotatetimer += Time.deltaTime;

        // While no turn is asked for, the timer is held at rotatewait so the first press turns at
        // once; after a turn it restarts at 0, and the next turn waits 1.5 seconds.
        if (turnLeft == false && turnRight == false)
        {
            rotatetimer = rotatewait;
        }

        //if exiting or dying, don't accept controls
        if (exit >= 1)
        {
        }
        else if (DEATHscript.death > 0)
        {
            // Death resets the heading to 0 and rotateState to 0 together so the two stay in step.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            rotateState = 0;
        }
            //Turn Rover character based on key pressed 
        else if (consoleScript.gamePaused == false && isIntro != 1 && rotatetimer >= rotatewait)
            {
                // Turning is blocked during the intro (isIntro 1) and until the timer reaches
                // rotatewait; if both flags are set, right wins.
                if (turnRight == true)
                {
                    Debug.Log("Turn Right!");

                    rotatetimer = 0.0f;

                    // rotateState counts clockwise quarter turns, with states 0 to 3 giving 0, 90,
                    // 180 and -90 degrees, where -90 stands for 270. A right turn steps up and
                    // wraps 3 to 0, so from state 3 it gives state 0 and angle 0.
                    switch (rotateState)
                    {
                    case 0:
                        rotateState = 1;
                        roverAngle = 90;
                        break;
                    case 1:
                        rotateState = 2;
                        roverAngle = 180;
                        break;
                    case 2:
                        rotateState = 3;
                        roverAngle = -90;
                        break;
                    case 3:
                        rotateState = 0;
                        roverAngle = 0;
                        break;
                    }
                    // The heading is set outright from roverAngle rather than added on, so each
                    // turn lands on one of four axes.
                    transform.localRotation = Quaternion.Euler(0, roverAngle, 0);


                }
                else if (turnLeft == true)
                {
                    Debug.Log("Turn Left!");

                    rotatetimer = 0.0f;

                    // A left turn steps the same cycle downward and wraps 0 to 3, which gives
                    // angle -90.
                    switch (rotateState)
                    {
                    case 0:
                        rotateState = 3;
                        roverAngle = -90;
                        break;
                    case 1:
                        rotateState = 0;
                        roverAngle = 0;
                        break;
                    case 2:
                        rotateState = 1;
                        roverAngle = 90;
                        break;
                    case 3:
                        rotateState = 2;
                        roverAngle = 180;
                        break;
                    }
                    transform.localRotation = Quaternion.Euler(0, roverAngle, 0);
                }
            }

	}
    private DEATH DEATHscript;
    private XInputTest xinputScript;
    private Animator animator;
    private CharacterController controller;
    private GameObject consoleGUI;
    private GuiScript consoleScript;
    private GameObject consoleInstructionsViewer;
    private InstructionsViewer instructionsScript;

    /// <summary>
    /// A value of 1 blocks turning here, and Observer also skips its spoken direction clips while
    /// it is 1.
    /// </summary>
    public int isIntro;
    /// <summary>
    /// Base walk speed, which keyboard running multiplies by 3 forward or 2 backward and gamepad
    /// mode scales by the stick value.
    /// </summary>
    private float speed = 2.0f;
    public int dies;

    // for the exit portal
    public int exit;
    /// <summary>
    /// Signed speed applied this frame, 0 when the rover isn't moving under its own control.
    /// </summary>
    public float curSpeed;

    public bool turnRight;
    public bool turnLeft;
    /// <summary>
    /// Quarter-turn index from 0 to 3, matching roverAngle.
    /// </summary>
    public int rotateState;
    private float roverAngle;

    // buttons for pagers
    public int pageState1;
    public int pageState2;
    /// <summary>
    /// When false, keys 1 and 2 are ignored here, and Observer marks pending pages as sent at once.
    /// </summary>
    public bool havePager;

    //roation timer and wait time for when rotating left or right
    private float rotatetimer;
    /// <summary>
    /// Seconds the rotate timer must reach before another turn.
    /// </summary>
    private float rotatewait = 1.5f;

}
