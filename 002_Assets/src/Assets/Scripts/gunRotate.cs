using UnityEngine;

public class gunRotate : MonoBehaviour
{
    void Update()
    {
        //rotates the game object 
        transform.Rotate(Vector3.left, 25 * Time.deltaTime);
    }
}
