/*
 * Moves its object from a start point to a target along a randomised curve, then destroys it;
 * StartMove must be called before anything moves.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class curve : MonoBehaviour {

 
    /// <summary>
    /// 从当前对象点移动到目标点
    /// </summary>
    Vector3 OldPos; // 原始位置
    Vector3 NewPos; // 目的地
    float TimeYet; // 移动时间
    float Timedis = 0f;
    bool IfMove = false;
    float TimeUp = 0.5f;// 总持续时间（单位：秒）
    Vector2 p0 = new Vector2(0f, 0f);
    Vector2 p3 = new Vector2(1f, 1f);


    float ctrlX = 0;
    float ctrlY = 0;

    Vector2 p1 = new Vector2(0f,0f);
    Vector2 p2 = new Vector2(0f,0f);
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // Progress grows by a fixed 0.01 per step, at most one step per frame, so the real
        // duration depends on frame rate as well as TimeUp.
        if(Time.time-Timedis>=0.01f)
        {
            TimeYet += 0.01f;
            if(TimeYet > TimeUp) // tween动画结束
            {
                TimeYet = TimeUp;
                // Destroy takes effect at the end of the frame, so the Move below still places the
                // object exactly at the target with progress 1.
                StopMove();
            }
            Move();

            Timedis = Time.time;
        }
	}
    void Move()
    {
        if(IfMove)
        {
            // Example: OldPos.x 0, NewPos.x 200 and a coefficient x of 0.5 put the object at x
            // 100; each axis uses its own coefficient component.
            float x = TimeYet / TimeUp;
            Vector3 temPos = gameObject.transform.position;
            temPos.x = OldPos.x + (NewPos.x - OldPos.x) * Util.GetCurveCoefficient(p0, p1, p2, p3,x).x;
            temPos.y = OldPos.y + (NewPos.y - OldPos.y) * Util.GetCurveCoefficient(p0, p1, p2, p3, x).y;


            gameObject.transform.position = temPos;
        }
    }
    public void StartMove(Vector3 oldpos, Vector3 newpos, bool isFenSan = false,float timeup = 0.5f) // 设定起止点
    {
        TimeUp = timeup; 


        OldPos = oldpos;
        NewPos = newpos;


      
        float minRand = 0f;  // 随机的最小值  
        float minRand1 = 0f;  // 随机的最小值  

        float maxRand = 100f;// 随机的最大值  
        float maxRand1 = 100f;  // 随机的最大值  

        if(isFenSan)
        {
            minRand = -350f;
            minRand1 = -100f;
            maxRand = 350f;
            maxRand1 = 100f;
        }
        
        // By default the inner points lie within 0 to 1 on both axes; with isFenSan x spans -3.5
        // to 3.5 and y -1 to 1, letting the path swing past its endpoints.
        p1.x = Random.Range(minRand, maxRand)/100f;
        p1.y = Random.Range(minRand1, maxRand1) / 100f;

        p2.x = Random.Range(minRand, maxRand) / 100f;
        p2.y = Random.Range(minRand1, maxRand1) / 100f;

        ctrlX = Random.Range(0, Screen.width);
        ctrlY = Random.Range(0, Screen.height);

        IfMove = true;
    }

    public void StopMove()
    {
        // 移动结束，销毁对象
        Destroy(gameObject);
    }
}
