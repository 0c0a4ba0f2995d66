using UnityEngine;

public class PowerCell : MonoBehaviour
{
    public float rotationSpeed = 100f;

    // Update is called once per frame
    void Update()
    {
        // The transform is rotated about the y axis by passing in a Vector3 as the argument

        // <<<'Time.deltaTime' represents the number of seconds it took to complete the last frame.>>>
        transform.Rotate(new Vector3(0f, rotationSpeed * Time.deltaTime, 0));
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The player needs a CellPickup receiver, or SendMessage logs an error.
            col.gameObject.SendMessage("CellPickup");
            Destroy(this.gameObject);
        }
    }
}
