using UnityEngine;

public class CBScript : MonoBehaviour
{
    public float cannonBallSpeed = 1f;

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // Balls freeze once the round ends, so a shot in flight can no longer score after a win or
        // loss.
        if(GeneralScript.gameOver || GeneralScript.youWin){
            return;
        }
        
        transform.Translate(0,cannonBallSpeed*Time.deltaTime,0);
        // Balls that leave the top of the view are destroyed so they don't pile up.
        if(transform.position.y > GeneralScript.top){
        	Object.Destroy(this.gameObject);
        }
    }
 
    public void GetRidOfMe(){
    	Object.Destroy(this.gameObject);
    }
}
