using UnityEngine;
using UnityEngine.SceneManagement;

public class Shooter : MonoBehaviour
{

    public Rigidbody bulletPrefab;

    public float throwSpeed = 30f;
    public float moveSpeed = 5f;


    // Update is called once per frame
    void Update()
    {
        // Throws bullets from the player when the fire button is pressed.
        if (Input.GetButtonDown("Fire1"))
        {
            // Spawns with the prefab's rotation, not the shooter's; only the velocity follows the
            // shooter's forward.
            Rigidbody throwObject = Instantiate(bulletPrefab, transform.position, bulletPrefab.transform.rotation);
            // Every bullet shares this name, so others can match hits by name.
            throwObject.name = "projectile";
            throwObject.velocity = transform.forward * throwSpeed;
        }

        if (Input.GetKey("escape"))
        {
            // Quit has no effect in the editor.
            UnityEngine.Application.Quit();
        }
    }
}
