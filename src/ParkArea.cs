/*
 * Watches a parking spot made of one center trigger and side triggers and counts how long a
 * vehicle stays inside. The vehicle must touch no side trigger, be nearly stopped and carry trash.
 * Once the hold time reaches completeTime, the spot marks success, sends "ParkOK" and posts the
 * configured completion notification. The truck reference comes from a "RecivedTrashmaster"
 * notification. The spot announces itself with "RecivedParkingArea" so that exchange can happen.
 */
using UnityEngine;
using LevelSystem2;

public class ParkArea: MonoBehaviour {
    public ParkTriger[] Sides;
	public ParkTriger center;
    public float angle;
    public float time;
    public float completeTime = 2f;
    public float progress;
    public bool succeed;
    public bool hasShowWarning;
    public bool supportInverseParking = true;   // 支持倒车

    private float targetSpeed;          // 进入泊位的车的速度
	
	public string ParkCompleteSendMessge = "ParkComplete";

	public ParkInfo bar;

    public TrashmasterBehaviourControl trashmasterTarget;

	void Awake(){

		NotificationCenter.DefaultCenter.AddObserver(this,"RecivedTrashmaster");
	}

	public void RecivedTrashmaster(NotificationCenter.Notification note){
		trashmasterTarget = (TrashmasterBehaviourControl)note.sender;
	}

	void Start(){

        // Drops the spot to y = 0 and keeps its x and z.
        transform.position -= Vector3.up * transform.position.y;
		
		NotificationCenter.DefaultCenter.PostNotification(this,"RecivedParkingArea");

	}

	// Update is called once per frame
	void Update () {

        // After success, nothing more is counted until every trigger is empty. Then succeed clears
        // and the spot can be used again.
        if(succeed)
        {
            bool parkOut = true;
            for (int i = 0; i < Sides.Length; i++)
            {
                if (Sides[i].hitCount > 0)
                {
                    parkOut = false;
                }
            }
            if (center.hitCount > 0)
            {
                parkOut = false;
            }
            if (parkOut)
            {
                succeed = false;
            }
            return;
        }

        if( center.hitCount > 0 && !succeed )
        {
            // 获取车牵引车的速度
            Rigidbody rb = center.target.root.GetComponent<Rigidbody>();
            Vector3 velocity = rb.velocity;
            // 计算车牵引车与停车位planner的夹角
            if (supportInverseParking)
            {
                // With reverse parking allowed, heading is ignored, so the angle check below
                // always passes.
                angle = 0f;
            }
            else
            {
                angle = Vector3.Angle(center.target.forward, transform.forward);
            }
            // Only horizontal speed counts, so vertical motion such as settling on the suspension
            // can't stop completion.
            velocity.y = 0;
            targetSpeed = velocity.magnitude;
			// Reads Sides[0] to Sides[3] directly, so Sides needs at least four entries.
			if (Sides[0].hitCount == 0 &&
				Sides[1].hitCount == 0 &&
				Sides[2].hitCount == 0 &&
				Sides[3].hitCount == 0 &&

				center.hitCount > 0 &&

				targetSpeed < 0.1f &&
				angle < 90 ) {
                
                // An empty truck makes no progress, but the timer isn't reset.
                if (trashmasterTarget.currentMissionInfo
					                .trashmasterCurrentTrashWeightValue > 0) {
					if (!bar){
						bar = ((GameObject) Instantiate(Resources.Load("ParkInfo"))).GetComponent<ParkInfo>();
					}

					// For example, with completeTime 2 and about 1 second held, time is 1 and
					// progress becomes 0.5.
					time += Time.deltaTime;
					if (time >= completeTime){
						time = completeTime;
						succeed = true;
						if (bar){
							Destroy(bar.gameObject);
						}

						gameObject.SendMessage ("ParkOK", center.target.gameObject,SendMessageOptions.DontRequireReceiver);

						NotificationCenter.DefaultCenter.PostNotification(this,ParkCompleteSendMessge);
                        
                        
					}
					bar.SetBar (progress);
				}
			} else {
                // Leaving the valid position after progress has started posts
                // "HideClearTrashButton" before the timer resets to zero.
                if (time > 0)
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, "HideClearTrashButton");
                }
                
				time = 0;

						if (hasShowWarning) {
							hasShowWarning = false;
						}
			}
            progress = time / completeTime;
        }
		else if (bar)
		{
			Destroy(bar.gameObject);
		}
    }
}
