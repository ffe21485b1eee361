/*
 * Sets up and referees a round. Start resets the static win and lose flags, which outlive a scene
 * reload, and hides both end banners. It derives the world bounds from the orthographic camera and
 * scatters numInvaders randomly scaled invaders over the upper half. The other scripts read these
 * static bounds and flags. Update refreshes the score, shows the win banner once score reaches
 * numInvaders, shows the lose banner after an invader sets gameOver, and reloads the scene on
 * Cancel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralScript : MonoBehaviour
{
	public static float bottom, top, left, right;
	public Transform invader;
	public GameObject invaderGO;
	public int numInvaders = 4;
	public int score;
    public Text scoreText;
    public GameObject gameOverPtr;
    public GameObject youWinPtr;

    public static bool gameOver;
    public static bool youWin;

    // Start is called before the first frame update
    void Start()
    {
    	youWin = false;
    	gameOver = false;
    	gameOverPtr.GetComponent<SpriteRenderer>().enabled = false;
    	youWinPtr.GetComponent<SpriteRenderer>().enabled = false;
        score = 0;
    	scoreText.text = "Score = " + score;
    	// Example: orthographicSize 5 and aspect 1.6 give top 5, bottom -5, right 8, left -8.
    	top = Camera.main.orthographicSize;
    	bottom = -top;
    	right = top*Camera.main.aspect;
    	left = -right;
    	
    	Vector3 position;
    	for (int i=0; i < numInvaders; i++){
    		float x = Random.Range(left, right);
    		float y = Random.Range(0f, top);
    		position = new Vector3(x, y, 0);
    		GameObject clone = Instantiate(invaderGO, position, transform.rotation);
    		float scale = Random.Range(0.1f, 0.5f);
    		clone.transform.localScale = new Vector3(scale, scale, scale);
    	}
    	
    }

    // Update is called once per frame
    void Update()
    {
    	scoreText.text = "Score = " + score;
        if (score >= numInvaders){
        	youWin = true;
        	youWinPtr.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (gameOver){
        	gameOverPtr.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (Input.GetAxis("Cancel") != 0){
        	SceneManager.LoadScene("SampleScene");	
        }
    }
}
