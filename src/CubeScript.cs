/*
 * Drives the player's cannon. It starts at the bottom edge of the camera view and slides sideways
 * with the Horizontal axis, clamped to the bounds GeneralScript computes. It spawns a cannonball
 * when Fire1 is pressed, and freezes once the game is won or lost.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour
{
    public Transform cannonBall;
    public float cannonSpeed = 10f;
    private bool fireCB;

    // Start is called before the first frame update
    void Start()
    {
        fireCB = false;
        transform.position = new Vector3(0, -Camera.main.orthographicSize, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if(GeneralScript.gameOver || GeneralScript.youWin){
            return;
        }
        
        if(Input.GetAxis("Fire1")==0){
            fireCB = false;
        } else if(fireCB==false){
            fireCB = true;
            Instantiate(cannonBall, transform.position, transform.rotation);
        }
    	
    	float value = Input.GetAxis("Horizontal")*Time.deltaTime*cannonSpeed;
    	transform.Translate(value, 0, 0);
    	if (transform.position.x > GeneralScript.right){
    		transform.position = new Vector3(GeneralScript.right, transform.position.y, transform.position.z );
    	}
    	
    	if (transform.position.x < GeneralScript.left){
    		transform.position = new Vector3(GeneralScript.left, transform.position.y, transform.position.z );
    	}
    	
    }
}
