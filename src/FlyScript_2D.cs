/*
 * Moves a fly around a box in front of the camera by steering toward a random target point on each
 * axis. The per-axis acceleration changes by at most 0.01 per frame and is capped at 0.06. The
 * child body is rolled to face the direction of travel. New targets are picked in `updatePointPos`
 * once the fly passes them, tracked by the flag and side values that `updatePosition` recomputes
 * every frame.
 */
using UnityEngine;

public class FlyScript_2D : MonoBehaviour {

    const float maxAcc = 0.06f;
    const float accK = 450;
    const float maxAccChangeSpeed = 0.01f;

    Transform flyBody;
    float xChange=90;
    float yChange=10;
    const float centerX=0;
    const float centerY=15;
    const float centerZ=-40;
    const float zChange=55;

    float currAccX=0;
    float currAccY=0;
    float currAccZ = 0;

    float pointZ;
    float pointX;
    float pointY;
    bool xFlag;
    bool yFlag;
    bool zFlag;
    int xV=0;
    int yV=0;
    int zV=0;



	// Use this for initialization
	void Start () {
        // All flags start true so the first `updatePointPos` picks a target on every axis.
        xFlag = true;
        yFlag = true;
        zFlag = true;
        flyBody = transform.FindChild("FlyBody");
        updatePointPos();
	}
	
	// Update is called once per frame
	void Update () {
        updatePosition();
        // New targets are chosen only after the Z target is passed together with the X or Y
        // target, and only the flagged axes are rerolled.
        if (xFlag || yFlag)
        {
            if (zFlag)
            {
                updatePointPos();
            }
        }
	}

    void updatePosition()
    {
        // The step grows by the distance to the target divided by 450, clamped to ±0.01 per frame.
        // For a fly at x=45 with a target of 0, 45/450 = 0.1 is clamped to 0.01, so the step
        // reaches the 0.06 cap after six frames.
        currAccX += Mathf.Clamp((transform.position.x - pointX) / accK, -maxAccChangeSpeed, maxAccChangeSpeed);
        currAccY += Mathf.Clamp((transform.position.y - pointY) / accK, -maxAccChangeSpeed, maxAccChangeSpeed);
        currAccZ += Mathf.Clamp((transform.position.z - pointZ) / accK, -maxAccChangeSpeed, maxAccChangeSpeed);
        currAccX = Mathf.Clamp(currAccX, -maxAcc, maxAcc);
        currAccY = Mathf.Clamp(currAccY, -maxAcc, maxAcc);
        currAccZ = Mathf.Clamp(currAccZ, -maxAcc, maxAcc);
        // Rolls the body to the travel direction in degrees, using 180/π as the factor. Adding 180
        // when X is negative covers the half circle that atan alone cannot.
        flyBody.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, -57.29578f * Mathf.Atan(currAccY / -currAccX) + (currAccX < 0 ? 180 : 0));
        transform.LookAt(Camera.main.transform.position);
        // The step is subtracted, so a positive value moves the fly toward smaller coordinates,
        // which is toward a target lying below the current position.
        transform.position=transform.position- new Vector3(currAccX,currAccY,currAccZ);
        // `xV` records which side of the target the fly started on; the product turns negative
        // once the fly has crossed it.
        xFlag = ((transform.position.x - pointX) * xV) < 0 ? true : false;
        yFlag = ((transform.position.y - pointY) * yV) < 0 ? true : false;
        zFlag = ((transform.position.z - pointZ) * zV) < 0 ? true : false;
    }

    void updatePointPos()
    {
            if (xFlag)
            {
                pointX=Random.Range(centerX-xChange, centerX+xChange);
                xV = pointX < transform.position.x?1:-1;
                xFlag = false;
            }
            if(yFlag)
            {
                pointY=Random.Range(centerY-yChange, centerY+yChange);
                yV = pointY < transform.position.y?1:-1;
                yFlag = false;
            }
            if(zFlag)
            {
                // The Z target ranges from -95 up to `centerY`, not around `centerZ`.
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
    /// Clears momentum, so the next frames start steering from rest.
    /// </summary>
    public void resetCurrAcc()
    {
        currAccX = 0;
        currAccY = 0;
        currAccZ = 0;
    }
}
