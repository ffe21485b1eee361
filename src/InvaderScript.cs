/*
 * Moves each invader down and sideways while it spins, turning around at the side bounds. When one
 * reaches the bottom, the game is over. When a cannonball hits it, the invader adds a point,
 * removes the ball and destroys itself.
 */
using UnityEngine;

public class InvaderScript : MonoBehaviour
{
    public float invaderSpeed = 1f;
    /// <summary>
    /// Static, so every invader shares one direction. Any invader crossing a side edge turns them
    /// all, and each new invader's Start resets it to rightward.
    /// </summary>
    private static bool moveRight;

    // Start is called before the first frame update
    void Start()
    {
        moveRight = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(GeneralScript.gameOver || GeneralScript.youWin){
            return;
        }
            
        if(moveRight){
        	transform.Rotate(0, 0, -100*Time.deltaTime);
        } else {
        	transform.Rotate(0, 0, 100*Time.deltaTime);
        }
        
        float value = 0;
        if (moveRight){
        	value = 5;
        } else {
        	value = -5;
        }
        // World space keeps the path independent of the invader's own spin.
        transform.Translate(value*Time.deltaTime, -invaderSpeed*Time.deltaTime, 0, Space.World);

        if (transform.position.x < GeneralScript.left){
        	moveRight = true;
        }
        if (transform.position.x > GeneralScript.right){
        	moveRight = false;
        }
        
        if (transform.position.y <= GeneralScript.bottom){
        	GeneralScript.gameOver = true;
        }
    }
    
    void OnTriggerEnter(Collider other){
    	print("OnTriggerEnter");
    	if (other.tag.Equals("CannonBall")){
    		GameObject.Find("Main Camera").GetComponent<GeneralScript>().score ++;
    		other.GetComponent<CBScript>().GetRidOfMe();
    		Object.Destroy(this.gameObject);
    	}
    }
}
