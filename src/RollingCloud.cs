using UnityEngine;

public class RollingCloud : MonoBehaviour
{
    float cloudSpeed;


    // Start is called before the first frame update
    void Start()
    {        
        cloudSpeed = Settings.level.cloudSpeed;

        // Integer Random.Range excludes its max, so the offset is 0 to 199.
        transform.position = transform.position + new Vector3(0, 0, Random.Range(0, 200));        
    }

    private void FixedUpdate()
    {
        this.gameObject.transform.Translate(new Vector3(cloudSpeed, 0, 0), Space.World);

        // Delete if too far away
        if (this.transform.position.x < -800)
            Destroy(this.gameObject);
    }
}
