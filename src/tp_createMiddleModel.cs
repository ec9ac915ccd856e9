/*
 * Builds a ring of stick clones, hangs paired ball clones on them at rising heights, then slides
 * each ball along its local z on a sine wave while the ring turns about y. Balls and their phase
 * offsets are appended together, so index i matches in both lists.
 */
using UnityEngine;
using System.Collections;

public class tp_createMiddleModel : MonoBehaviour {
    public GameObject stick;
    public GameObject ball;
    public int stickNum = 10;
    public float radius = 0.5f;
    public float stickSpeed = 1f;
    public float ballSpeed = 0.05f;
    public float stickHeight = 5f;
    ArrayList stickArray = new ArrayList ();
    ArrayList ballArray = new ArrayList ();
    ArrayList myArray = new ArrayList ();
    float ballSpace;

	// Use this for initialization
	void Start () {
        float posY = 0.5f;
        // With 10 sticks the step is 36 degrees and stick i sits at 36*i degrees on the circle, at
        // height 0.5. With stickNum zero or less nothing is built.
        float posAngle = 360f / stickNum;
        for(int i = 0; i < stickNum; i ++){
            float posX = Mathf.Cos(i * posAngle * Mathf.Deg2Rad) * radius;
            float posZ = Mathf.Sin(i * posAngle * Mathf.Deg2Rad) * radius;
            Vector3 pos = new Vector3(posX, posY, posZ);
            GameObject stickClone = (GameObject) Instantiate(stick, pos, stick.transform.rotation);
            stickClone.transform.parent = transform;
            stickArray.Add (stickClone);
        }
        float ballHeight = 0f;
        // Row gap, e.g. 5 / 10 = 0.5; the two passes make 2 × stickNum rows, so the top row
        // reaches twice stickHeight.
        ballSpace = stickHeight / stickNum * 1.0f;
        // Partner stick starts halfway round: with 10 sticks, 0 pairs with 5 and 5 wraps to 0.
        int num = stickArray.Count/2;
        foreach(GameObject s in stickArray){
            ballHeight += ballSpace;
            Vector3 posA = new Vector3(s.transform.position.x, ballHeight, s.transform.position.z);
            GameObject ballCloneA = (GameObject) Instantiate(ball, posA, ball.transform.rotation);
            ballCloneA.transform.parent = s.transform;
            ballArray.Add (ballCloneA);
            // The ball's starting local z becomes its own phase offset in Update.
            myArray.Add (ballCloneA.transform.localPosition.z);
            Vector3 posB = new Vector3(((GameObject)stickArray[num]).transform.position.x, ballHeight, ((GameObject)stickArray[num]).transform.position.z);
            GameObject ballCloneB = (GameObject) Instantiate(ball, posB, ball.transform.rotation);
            ballCloneB.transform.parent = ((GameObject)stickArray[num]).transform;
            ballArray.Add (ballCloneB);
            ballCloneB.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
            myArray.Add (ballCloneB.transform.localPosition.z);
            num ++;
            num %= stickArray.Count;
        }
        // num has wrapped back to half the count, so this pass repeats the same pairs one row
        // higher each step.
        foreach(GameObject s in stickArray){
            ballHeight += ballSpace;
            Vector3 posA = new Vector3(s.transform.position.x, ballHeight, s.transform.position.z);
            GameObject ballCloneA = (GameObject) Instantiate(ball, posA, ball.transform.rotation);
            ballCloneA.transform.parent = s.transform;
            ballArray.Add (ballCloneA);
            myArray.Add (ballCloneA.transform.localPosition.z);
            Vector3 posB = new Vector3(((GameObject)stickArray[num]).transform.position.x, ballHeight, ((GameObject)stickArray[num]).transform.position.z);
            GameObject ballCloneB = (GameObject) Instantiate(ball, posB, ball.transform.rotation);
            ballCloneB.transform.parent = ((GameObject)stickArray[num]).transform;
            ballArray.Add (ballCloneB);
            ballCloneB.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
            myArray.Add (ballCloneB.transform.localPosition.z);
            num ++;
            num %= stickArray.Count;
        }
	}
	
	// Update is called once per frame
	void Update () {
        int i = 0;
        foreach (GameObject b in ballArray) {
            // For stickHeight 5 the z ranges from 0 to 8.5, at 4.25 when the sine is zero.
            float posZ = animateFloat((float)myArray[i] + Time.time * ballSpeed, 0, stickHeight * 1.7f);
            Vector3 pos;
            pos.x = b.transform.localPosition.x;
            pos.y = b.transform.localPosition.y;
            pos.z = posZ;
            b.transform.localPosition = pos;
            i ++;
        }
        // Angle is set from time directly, so stickSpeed 1 turns the ring 10 degrees per second.
        transform.eulerAngles = new Vector3 (0f, Time.time * stickSpeed * 10f, 0f);
    }

    float animateFloat(float Value, float min,float max) {
        // Maps sin from [-1, 1] to [0, 1], then onto [min, max].
        float val = (Mathf.Sin(Value)/2.0f+0.5f) * (max-min) + min;
        return val;
    }
}
