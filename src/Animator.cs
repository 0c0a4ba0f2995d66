using UnityEngine;

public class Animator : MonoBehaviour
{
    private float startTime;

    // Start is called before the first frame update
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Slides the object along the x axis from the start to the end position
        Vector3 position = transform.position;
        // Lerp clamps to the end value, so the slide takes 1/speed seconds: speed 1 moves x from
        // -1 to 0.5 in 1 s.
        position.x = Mathf.Lerp(xStartPosition, xEndPosition, (Time.time - startTime) * speed);
        transform.position = position;
    }

    public float xStartPosition = -1f;
    public float xEndPosition = 0.5f;
    public float speed = 1f;
}
