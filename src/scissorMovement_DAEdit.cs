using UnityEngine;

    public class scissorMovement_DAEdit : MonoBehaviour
    {
        public AnimationClip objectAnimation;
        public float length;
        public Transform platformA;
        public Transform platformB;

        void Start()
        {

            Animation _anim = GetComponent<Animation>();
            length = objectAnimation.length;
            _anim[objectAnimation.name].wrapMode = WrapMode.ClampForever;
            _anim[objectAnimation.name].speed = 0.3f;
            _anim[objectAnimation.name].enabled = true;
            _anim[objectAnimation.name].weight = 1;
            // Clip is held at its end rather than looping and starts five seconds in.
            _anim[objectAnimation.name].time = 5;
        }

        void Update()
        {

            // Move Up
            if (Input.GetKeyDown("n"))
            {
                // GetKeyDown fires once per press, so each press sets the speed once rather than
                // every frame.
                Movement(0.3f);
            }

            // Stop moving up
            if (Input.GetKeyUp("n"))
            {
                GetComponent<Animation>()[objectAnimation.name].speed = 0;
            }

            // Move Down
            if (Input.GetKeyDown("m"))
            {
                // The speed set here stays in effect while M is held, until key-up sets it to 0.
                Movement(-0.3f);
            }

            // Stop moving down
            if (Input.GetKeyUp("m"))
            {
                GetComponent<Animation>()[objectAnimation.name].speed = 0;
            }

            // Move platforms out
            if (Input.GetKey("o"))
            {
                platformA.transform.Translate(Vector3.left * Time.deltaTime);
                platformB.transform.Translate(Vector3.left * Time.deltaTime);

                // localPosition returns a copy, so the clamped vector must be written back to take
                // effect.
                Vector3 _posA = platformA.transform.localPosition;
                Vector3 _posB = platformB.transform.localPosition;

                // E.g. an x of -8.02 after a step becomes -8.
                if (_posA.x < -8)
                {
                    _posA.x = -8f;
                    platformA.transform.localPosition = _posA;
                }

                if (_posB.x < -8)
                {
                    _posB.x = -8f;
                    platformB.transform.localPosition = _posB;
                }
            }

            // Move platforms in
            if (Input.GetKey("i"))
            {
                platformA.transform.Translate(Vector3.right * Time.deltaTime);
                platformB.transform.Translate(Vector3.right * Time.deltaTime);

                Vector3 _posA = platformA.transform.localPosition;
                Vector3 _posB = platformB.transform.localPosition;

                // The inward limit mirrors the outward one: anything above 0 is set back to 0.
                if (_posA.x > 0)
                {
                    _posA.x = 0f;
                    platformA.transform.localPosition = _posA;
                }

                if (_posB.x > 0)
                {
                    _posB.x = 0f;
                    platformB.transform.localPosition = _posB;
                }
			}
        }


        /// <summary>
        /// Clamps clip time only when called, which here is just on press frames, not while the key
        /// is held.
        /// </summary>
        void Movement(float speed)
        {
            Animation _anim = GetComponent<Animation>();
            _anim[objectAnimation.name].enabled = true;
            _anim[objectAnimation.name].weight = 1.0f;
            // No drive force is set from the clip time in this controller.
            _anim[objectAnimation.name].speed = speed;

            if (_anim[objectAnimation.name].time > length)
            {
                _anim[objectAnimation.name].time = length;
            }

            else if (_anim[objectAnimation.name].time <= 0)
            {
                _anim[objectAnimation.name].time = 0;
            }
        }

    }
