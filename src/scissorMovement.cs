using UnityEngine;
using EVP;

public class scissorMovement : MonoBehaviour
{
    public AnimationClip objectAnimation;
    public float length;
    public Transform platformA;
    public EVP.VehicleController vc;
    public GameObject triggerBox2;

    void Start()
    {
        Animation _anim = GetComponent<Animation>();
        length = objectAnimation.length;
        _anim[objectAnimation.name].wrapMode = WrapMode.ClampForever;
        _anim[objectAnimation.name].speed = 0.3f;
        _anim[objectAnimation.name].enabled = true;
        _anim[objectAnimation.name].weight = 1;
        // Starts five seconds into the clip, with the clip clamped at its end instead of looping.
        _anim[objectAnimation.name].time = 5;
    }

    void Update()
    {
        if (Input.GetKey("y"))
        {
            Movement(0.5f);
        }

        if (Input.GetKeyUp("y"))
        {
            GetComponent<Animation>()[objectAnimation.name].speed = 0;
        }

        if (Input.GetKey("u"))
        {
            // If Y and U are both held, this call runs last and its reverse speed wins.
            Movement(-0.5f);
        }

        if (Input.GetKeyUp("u"))
        {
            GetComponent<Animation>()[objectAnimation.name].speed = 0;
        }

        if (Input.GetKey("o"))
        {
            // Moves one unit per second; Translate uses the platform's own axes while the limits
            // read its local position.
            platformA.transform.Translate(Vector3.left * Time.deltaTime);

            if (platformA.transform.localPosition.x < -5.2f)
            {
                triggerBox2.SetActive(true);
            }

            if (platformA.transform.localPosition.x < -8)
            {
                platformA.transform.localPosition = new Vector3(-8f, platformA.transform.localPosition.y, platformA.transform.localPosition.z);
            }
        }

        if (Input.GetKey("i"))
        {
            platformA.transform.Translate(Vector3.right * Time.deltaTime);

            if (platformA.transform.localPosition.x > -5.2f)
            {
                triggerBox2.SetActive(false);
            }
            if (platformA.transform.localPosition.x > 0)
            {
                platformA.transform.localPosition = new Vector3(0f, platformA.transform.localPosition.y, platformA.transform.localPosition.z);
            }
        }
    }

    void Movement(float speed)
    {
        Animation _anim = GetComponent<Animation>();
        _anim[objectAnimation.name].enabled = true;
        _anim[objectAnimation.name].weight = 1.0f;
        _anim[objectAnimation.name].speed = speed;

        if (_anim[objectAnimation.name].time < 2.6f)
        {
            // E.g. clip time 1.5 limits drive force to 500; from 2.6 on it is 1000.
            SetSpeed(500f);
        }
        else
        {
            SetSpeed(1000f);
        }

        if (_anim[objectAnimation.name].time > length)
        {
            _anim[objectAnimation.name].time = length;
        }

        else if (_anim[objectAnimation.name].time <= 0)
        {
            _anim[objectAnimation.name].time = 0;
        }
    }

    private void SetSpeed(float speed)
    {
        if(vc)
        {
            vc.maxDriveForce = speed;
        }
        return;
    }

}
