using UnityEngine;
public class MultiplayerController : MonoBehaviour
{
    private Rigidbody rb;
    private float xMov;
    private float zMov;
    private float speed = 5;
    // Start is called before the first frame update
    void Start()
    {
       rb = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
       // Raw axes give -1, 0 or 1 with no smoothing.
       xMov = Input.GetAxisRaw("Horizontal");
        zMov = Input.GetAxisRaw("Vertical");

        Vector3 moveHorizontal = transform.right * xMov;
        Vector3 moveVertical = transform.forward * zMov;

        // Normalizing keeps diagonals at speed 5 rather than about 7.07; zero input stays zero.
        Vector3 velocity = (moveHorizontal + moveVertical).normalized * speed;

        rb.MovePosition(rb.position + velocity * Time.deltaTime);
    } 
}
