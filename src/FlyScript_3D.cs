/*
 * Steers the object toward randomly chosen target points, using per-axis velocities that grow
 * toward each target and are clamped to ±0.3 units per frame. Update moves it every frame, then
 * picks new targets once it has crossed its z target and also its x or y target. getCurrAcc and
 * resetCurrAcc let other code read the velocity or zero it.
 */
using UnityEngine;

public class FlyScript_3D : MonoBehaviour
{

    float xChange = 80;
    float yChange = 15;
    private const float maxAcc = 0.3f;
    private const float accK = 450;

    private float currAccX;
    private float currAccY;
    private float currAccZ;

    private float pointZ;
    private float pointX;
    private float pointY;

    private const float centerX = -20;
    private const float centerY = 15;
    private const float centerZ = -40;
    private const float zChange = 55;

    private bool xFlag;
	private bool yFlag;
	private bool zFlag;

    /// <summary>
    /// Set when a target is chosen: 1 if the target lay below the current position on that axis,
    /// otherwise -1.
    /// </summary>
    private int xV;
    private int yV;
    private int zV;

    // Use this for initialization
    void Start()
    {
        // All three start true, so the first updatePointPos call picks a target on every axis.
        xFlag = true;
        yFlag = true;
        zFlag = true;

        animation["Take 001"].speed = 20.0f;
        updatePointPos();
            
    }

    void Update()
    {

        updatePosition();
        // New targets are drawn only while zFlag is also set.
        if (xFlag || yFlag)
        {
            if(zFlag){
        
            updatePointPos();
            }
        }


    }

    void updatePosition()
    {
        Vector3 focusPoint;
        focusPoint = new Vector3();
        // Faces the point one velocity step ahead, then moves by subtracting the velocity.
        focusPoint = transform.position; focusPoint += new Vector3(currAccX, currAccY, currAccZ);
        transform.LookAt(focusPoint);
        transform.Rotate(-90, 0, 180);
        transform.position -= new Vector3(currAccX, currAccY, currAccZ);
        // Example: x=0 and pointX=45 adds -0.1, so the next subtraction raises x by 0.1.
        currAccX += (transform.position.x - pointX) / accK;
        currAccY += (transform.position.y - pointY) / accK;
        currAccZ += (transform.position.z - pointZ) / accK;
        currAccX = Mathf.Clamp(currAccX, -maxAcc, maxAcc);
        currAccY = Mathf.Clamp(currAccY, -maxAcc, maxAcc);
        currAccZ = Mathf.Clamp(currAccZ, -maxAcc, maxAcc);

        // True once position minus target has flipped sign relative to xV, meaning the object has
        // crossed that target.
        xFlag = (transform.position.x - pointX) * xV < 0 ? true : false;
        yFlag = (transform.position.y - pointY) * yV < 0 ? true : false;
        zFlag = (transform.position.z - pointZ) * zV < 0 ? true : false;

    }

    void updatePointPos()
    {
        if (xFlag)
        {
            pointX = Random.Range(centerX - xChange, centerX + xChange);
            xV = pointX < transform.position.x ? 1 : -1;
			xFlag = false;
        }
        if (yFlag)
        {
            pointY = Random.Range(centerY - yChange, centerY + yChange);
            yV = pointY < transform.position.y ? 1 : -1;
			yFlag = false;
        }

        if (zFlag)
        {
            pointZ = Random.Range(-95f, centerY);
            zV = pointZ < transform.position.z ? 1 : -1;
			zFlag = false;
        }
    }

    public Vector3 getCurrAcc()
    {
        return new Vector3(currAccX, currAccY, currAccZ);
    }

    /// <summary>
    /// Leaves the targets in place, so the next frames accelerate from rest toward them.
    /// </summary>
    public void resetCurrAcc(){
        currAccX = 0;
        currAccY = 0;
        currAccZ = 0;
    }
}
