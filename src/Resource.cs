using UnityEngine;

/// <summary>
/// An orb that homes toward a point 3 units above the player and is collected on touch.
/// </summary>
public class Resource : MonoBehaviour
{

    public string type;
    public float resourceMovespeed = 5f;
    public int amountHealed; // how much hp should be recovered when collecting this resouce
    private Transform player;
    private float playerY;
    // Start is called before the first frame update
    private void Start()
    {
        // Needs an object tagged "Player" when this starts.
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    private void Update()
    {
        playerY = player.position.y + 3f;
        var destination = new Vector3(player.position.x, playerY, player.position.z);
        // MoveTowards keeps each step at resourceMovespeed times the frame time, so the orb never
        // overshoots.
        transform.position = Vector3.MoveTowards(transform.position, destination, resourceMovespeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            col.gameObject.GetComponent<IrisBase>().Collect(this);
            // The orb is destroyed even when Collect rejected it because that colour was full.
            Destroy(gameObject);
        }
    }

}
