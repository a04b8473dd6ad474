/*
 * Moves a CharacterController player and runs scene-specific scripted events around it. Update
 * applies movement every frame and then branches on the active scene. In "House" the egg follows
 * carryPos. In build index 4 the robot turns toward the player. In build index 0 the robot follows
 * and turns, carrying the egg sinks Floor1, and each camera-wall hit shakes the camera and counts
 * up to drive the dialogue sequence. OnTriggerEnter reacts to tagged colliders by setting the
 * flags Update reads, toggling text objects, advancing Levels or loading scenes by build index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    private Scene m_Scene;
    public Camera mainCam;
    /// <summary>
    /// Rest position that CamBump jitters around and restores when a shake ends.
    /// </summary>
    private Vector3 camStartPos;
    public List<GameObject> dialogue;
    public List<GameObject> Quotes;
    public List<GameObject> Levels;
    public GameObject bugTalkEgg;
    private CharacterController controller;
    public Vector3 bumpVector3;
    public GameObject Floor1;
    public GameObject Egg;
    public Transform carryPos;
    public Transform eggNestPos;
    public GameObject backwallText;

    public GameObject RobotHead;
    public GameObject RobotBody;
    private Vector3 robotOriginalPosition;
    public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    /// <summary>
    /// Counts finished shakes; in build index 0 the values 4 through 10 pick which dialogue objects
    /// are shown.
    /// </summary>
    public int camHitTimes = 0;
    public int currentLevel = 0;

    private Vector3 moveDirection = Vector3.zero;
    public float robotHeadRotSpeed = 0.01f;
    public bool gotEgg = false;
    bool floorHasDropped = false;
    public bool camTouched = false;
    public float shakeDuration = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    void Start()
    {
        m_Scene = SceneManager.GetActiveScene();
        camStartPos = mainCam.transform.position;
        controller = GetComponent<CharacterController>();
        // RobotBody is used only in build index 0, so it must be assigned there; it stays hidden
        // until the fourth camera hit.
        if (m_Scene.buildIndex == 0)
        {
            robotOriginalPosition = RobotBody.transform.position;
            RobotBody.SetActive(false);

        }
        // The House scene starts with the egg already carried.
        if (m_Scene.name == "House"){
            gotEgg = true;
        }
       
    }

    void Update()
    {
        PlayerMovement();
        if (m_Scene.name == "House"){
            if(gotEgg){
                Egg.transform.position = carryPos.position;
            }
        }
        if (m_Scene.buildIndex == 4)
        {
            RotateToPlayer();
        }
            
        if (m_Scene.buildIndex == 0)
        {
            if (RobotBody.active)
            {

                FollowPlayer();
                RotateToPlayer();
            }
            // The floor keeps sinking every frame for as long as gotEgg stays true.
            if (gotEgg)
            {
                Egg.transform.position = carryPos.position;
                DropFloor();
            }

            if (camTouched)
            {
                CamBump();
            }

            // Counts 4 to 8 each switch on one more entry without hiding earlier ones. Count 9
            // hides them all and shows entry 5, and count 10 hides that too, so dialogue needs at
            // least six entries.
            if (camHitTimes >= 4)
            {
                if (camHitTimes == 4)
                {
                    dialogue[0].SetActive(true);
                    RobotBody.SetActive(true);

                }

                if (camHitTimes == 5)
                {
                    dialogue[1].SetActive(true);

                }

                if (camHitTimes == 6)
                {
                    dialogue[2].SetActive(true);

                }

                if (camHitTimes == 7)
                {
                    dialogue[3].SetActive(true);

                }

                if (camHitTimes == 8)
                {
                    dialogue[4].SetActive(true);

                }

                if (camHitTimes == 9)
                {
                    foreach (var i in dialogue)
                    {
                        i.SetActive(false);
                    }
                    dialogue[5].SetActive(true);

                }

                if (camHitTimes == 10)
                {

                    dialogue[5].SetActive(false);

                }
            }
        }
      

    }

    public void FollowPlayer()
    {

        Vector3 tempRight = mainCam.transform.right;
        // Projects the player's offset from the robot's start onto the camera's right axis, so the
        // robot slides only sideways. For example, a player 3 units to the camera's right and 2
        // units forward gives a target 3 units right of the start.
        Vector3 targetAlongCamRight = (robotOriginalPosition + (tempRight * Vector3.Dot(tempRight, (this.transform.position - robotOriginalPosition))));
        // Approaches the target at no more than 1 unit per second.
        RobotBody.transform.position = Vector3.MoveTowards(RobotBody.transform.position, targetAlongCamRight, 1f * Time.deltaTime);
    }

    public void RotateToPlayer()
    {
        Vector3 difVector = this.transform.position - RobotHead.transform.position;
        Quaternion toRotation = Quaternion.LookRotation(difVector, Vector3.up);
        // The blend factor grows with total play time and is clamped at 1 by Lerp. With 0.01 the
        // head snaps fully onto the player after 100 seconds; the body's 0.0001 takes 10000
        // seconds.
        RobotHead.transform.rotation = Quaternion.Lerp(RobotHead.transform.rotation, toRotation, robotHeadRotSpeed * Time.time);

        /////body
        Vector3 difVector2 = this.transform.position - RobotBody.transform.position;
        Quaternion toRotation2 = Quaternion.LookRotation(difVector2, Vector3.up);
        RobotBody.transform.rotation = Quaternion.Lerp(RobotBody.transform.rotation, toRotation2, 0.0001f * Time.time);
    }

    public void PlayerMovement()
    {
        // On the ground the input sets the whole vector and a jump replaces y. In the air only x
        // and z are re-read, so y keeps its accumulated fall speed.
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetButton("Jump"))
                moveDirection.y = jumpSpeed;

        }
        else
        {
            moveDirection.x = Input.GetAxis("Horizontal") * speed;
            moveDirection.z = Input.GetAxis("Vertical") * speed;
            moveDirection = transform.TransformDirection(moveDirection);
        }

        // Gravity is applied even when grounded, so the Move below presses into the floor and lets
        // isGrounded report contact on the next frame.
        moveDirection.y -= gravity * Time.deltaTime;

        // moveDirection is a velocity; multiplying by deltaTime turns it into this frame's
        // displacement.
        controller.Move(moveDirection * Time.deltaTime);
    }

    public void DropFloor()
    {
        floorHasDropped = true;

        // For frame times under one second this equals -12 times deltaTime, about 12 units per
        // second. At 60 fps that is 0.2 units per frame.
        Floor1.transform.Translate(0, Mathf.Lerp(0, -12, Time.deltaTime), 0);

    }

    public void CamBump()
    {
        // Jitters the camera within radius shakeAmount until shakeDuration drains. It then
        // restores the camera, clears camTouched, enlarges the next shake by 0.1 and counts the
        // hit once. With 1.6 and decreaseFactor 1, a shake lasts 1.6 seconds.
        if (shakeDuration > 0)
        {
            mainCam.transform.localPosition = camStartPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            mainCam.transform.localPosition = camStartPos;
            camTouched = false;
            shakeAmount += .1f;
            camHitTimes = camHitTimes + 1;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("LeftGreatWall"))
        {
            transform.position = new Vector3(transform.position.z - 0.5f, transform.position.y, transform.position.x + 0.5f);
        }
        if (other.gameObject.CompareTag("RightGreatWall"))
        {
            transform.position = new Vector3(transform.position.z + 0.5f, transform.position.y, transform.position.x - 0.5f);
        }
        if (other.gameObject.CompareTag("CameraWall"))
        {
            // Re-entering during a shake restarts the timer, but the hit is still counted only
            // once, when the shake ends.
            shakeDuration = 1.6f;
            camTouched = true;

        }
        if (other.gameObject.CompareTag("Egg"))
        {
            gotEgg = true;

        }
        // Scene changes use build indices: House loads 1, Door 2, DinoMouth 3, HouseAfter 4, and
        // FinalButton returns to 0.
        if (other.gameObject.CompareTag("House"))
        {
            SceneManager.LoadScene(1);
        }

        if (other.gameObject.CompareTag("Door"))
        {
            SceneManager.LoadScene(2);
        }

        // Only a carried egg can be placed; this hides any random quote and shows the egg remark
        // instead.
        if (other.gameObject.CompareTag("EggNest") && gotEgg)
        {
            gotEgg = false;
            Egg.transform.position = eggNestPos.position;
            foreach (var i in Quotes)
            {
                i.SetActive(false);
            }
            bugTalkEgg.SetActive(true);
        }

        if (other.gameObject.CompareTag("QuoteBug"))
        {
            bugTalkEgg.SetActive(false);
            foreach (var i in Quotes)
            {
                i.SetActive(false);
            }
            // With int arguments the upper bound is excluded, so any index from 0 to Count - 1 can
            // be picked.
            Quotes[Random.Range(0, Quotes.Count)].SetActive(true);
        }

        if (other.gameObject.CompareTag("NextLevel"))
        {
            Debug.Log("NEXT LEVEL!!!");
            // Levels must hold an entry at currentLevel + 1 for the next level to be shown.
            Levels[currentLevel].SetActive(false);
            currentLevel++;
            Levels[currentLevel].SetActive(true);
        }
   
        if (other.gameObject.CompareTag("BackWall"))
        {
            backwallText.SetActive(true);
        }
        if (other.gameObject.CompareTag("DinoMouth"))
        {
            
            SceneManager.LoadScene(3);
        }

        if (other.gameObject.CompareTag("HouseAfter"))
        {
            SceneManager.LoadScene(4);
        }

        if (other.gameObject.CompareTag("FinalButton"))
        {
            SceneManager.LoadScene(0);
        }

    }
    private void OnTriggerExit(Collider other)
    {
  
    }
}
