/*
 * Moves one physics ball through a roll-then-drop cycle, and Init must run first to fetch the
 * rigidbody and collider material. StartRolling launches the ball without gravity at full bounce.
 * While isUpdateVelocity holds, each collision resets its speed to targetSpeed, which a tween
 * lowers from initialSpeed to finalSpeed before DownToGroud turns gravity on. A static flag lets
 * only the first ball to hit the object named bottom run Drop. The static selectedDropNiuDan is
 * that ball, and the next StartRolling re-activates it after OnFinish has hidden it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class NiuDanController : MonoBehaviour
{
    public float initialSpeed = 600;
    public float finalSpeed = 300;
    public float reduceTime = 1.5f;
    public float delayTime = 1.5f;
    public bool isUpdateVelocity = true;
    
    
    public float targetSpeed;
    private Vector3 oldLocalPos = Vector3.zero;
    public static bool anyNiuDanTouchGroud;
    
    private Rigidbody rb;
    private PhysicMaterial pm;

    private tk2dClippedSprite sprite;
    
    private static NiuDanController selectedDropNiuDan;
    private static float spriteHeight = 76;
    
    public void StartRolling()
    {
        targetSpeed = initialSpeed;
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        rb.mass = 10;
        rb.useGravity=false;
        pm.bounciness = 1;
        isUpdateVelocity = true;
        anyNiuDanTouchGroud = false;

        if (selectedDropNiuDan != null)
        {
            selectedDropNiuDan.gameObject.SetActive(true);
        }
        InitInitialSpeed(targetSpeed);
        
        // With the defaults, speed holds at 600 for 1.5 s, eases to 300 over the next 1.5 s, and
        // then DownToGroud runs.
        DOTween.To(() => targetSpeed, x => targetSpeed = x, finalSpeed, reduceTime).SetDelay(delayTime).OnComplete(DownToGroud);
    }

    public void SavePosition()
    {
        oldLocalPos = transform.localPosition;
    }
    
    public void ResetPosition()
    {
        transform.localPosition = oldLocalPos;
        stop();
    }
    
    public void Init()
    {
        rb = GetComponent<Rigidbody>();
        pm = GetComponent<SphereCollider>().material;
    }

    private void stop()
    {
        rb.constraints = RigidbodyConstraints.FreezeAll;
    }
    
    private void InitInitialSpeed(float speed)
    {
        Vector3 direction = Random.onUnitSphere;
        // Folding y to a non-negative value keeps the launch direction level or upward.
        direction.y = Mathf.Abs(direction.y);
        rb.velocity = direction * targetSpeed;
    }

    private void DownToGroud()
    {
        // All rotation is now frozen and speed is no longer reset on collision, so the ball
        // settles under gravity with a bounciness of 0.3.
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        pm.bounciness = 0.3f;
        isUpdateVelocity = false;
        rb.useGravity = true;
    }
    
    private IEnumerator Drop()
    {
        yield return null;
        
        selectedDropNiuDan = this;
        rb.isKinematic = true;

        transform.DOLocalRotate(Vector3.forward * 180, 2.5f, RotateMode.LocalAxisAdd);
        sprite = GetComponent<tk2dClippedSprite>();
        // The sequence centers the ball on X, lifts it to y 12, raises the sorting order, then
        // sinks it to y -45 while the clip updates. The machine callback, a 0.2 s pause and
        // OnFinish follow, while the 2.5 s half turn runs alongside.
        Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOLocalMoveX(0, 0.5f, false)).Append(transform.DOLocalMoveY(12, 0.5f, false)).AppendCallback(SetOrderInLayer);
        float targetLocalYPos = -45;
        var tw = transform.DOLocalMoveY(targetLocalYPos, 1.5f, false).OnUpdate(UpdateClipArea);
        seq.Append(tw).AppendCallback(NiuDanMachineBoxControl.Instance.FinishDiuDanMotionCallback).AppendInterval(0.2f).OnComplete(OnFinish);
    }

    private void SetOrderInLayer()
    {
        sprite.SortingOrder = 25;
    }
    
    private void UpdateClipArea()
    {
        // The clip fraction grows with distance below y 12: it is 0 at y 12 and 57 / 76 ≈ 0.75 at
        // y -45.
        float percent = Mathf.Abs(transform.localPosition.y - 12) / spriteHeight;
        sprite.clipTopRight = new Vector2(1, percent);
    }

    private void OnFinish()
    {
        DOTween.Kill(transform, false);
        // Parked and hidden with physics, sorting and clip restored, ready for the next StartRolling.
        transform.localPosition = new Vector3(0, 12, 80);
        gameObject.SetActive(false);
        rb.isKinematic = false;
        sprite.SortingOrder = 22;
        sprite.clipTopRight = Vector2.one;
    }
    
    void FixedUpdate()
    {
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (isUpdateVelocity)
        {
            // Keeps the bounce direction but replaces its speed, so the ball slows only as the
            // tween lowers targetSpeed.
            rb.velocity = rb.velocity.normalized * targetSpeed;
        }
        else if (collision.collider.gameObject.name.Equals("bottom") && !anyNiuDanTouchGroud)
        {
            anyNiuDanTouchGroud = true;
            StartCoroutine(Drop());
        }
    }
}
