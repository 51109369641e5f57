/*
 * Cloud cover over a gated level. SetCloud places it relative to that level's item, using the
 * column x values 152, 0 and -152 from DuplicateBoxManage's layout, and picks which left-side
 * cloud pieces show. ShowLock reveals the lock button and shakes it every three seconds, and
 * HideLock hides the button and slides both cloud halves apart. Clicking the lock opens
 * LockLevelBox.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LockLevelItem : MonoBehaviour {

    public Transform LeftCloudTran;
    public Transform RightCloudTran;
    public Transform LockBtnTran;

    int index;

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public void SetCloud(Transform itemTran)
    {
        // Positions are floats, so x is rounded before matching. Any other x leaves the position
        // and clouds as they were.
        int x = Mathf.RoundToInt(itemTran.localPosition.x);
        switch (x)
        {
            case 152:
                // The right-hand column gets no y offset and neither left cloud piece. The other
                // two columns sit 50 higher.
                transform.localPosition = new Vector3(0, itemTran.localPosition.y, 0);
                LeftCloudTran.FindChild("CenterCloud").gameObject.SetActive(false);
                LeftCloudTran.FindChild("LeftCloud").gameObject.SetActive(false);
                break;
            case 0:
                transform.localPosition = new Vector3(0, itemTran.localPosition.y + 50, 0);
                LeftCloudTran.FindChild("CenterCloud").gameObject.SetActive(true);
                LeftCloudTran.FindChild("LeftCloud").gameObject.SetActive(false);
                break;
            case -152:
                transform.localPosition = new Vector3(0, itemTran.localPosition.y + 50, 0);
                LeftCloudTran.FindChild("CenterCloud").gameObject.SetActive(false);
                LeftCloudTran.FindChild("LeftCloud").gameObject.SetActive(true);
                break;
        }
    }

    public void ShowLock()
    {
        LockBtnTran.gameObject.SetActive(true);
        StartCoroutine("ShowLockEffect");
    }

    public void HideLock()
    {
        StartCoroutine("HideLockEffect");
    }

    IEnumerator HideLockEffect()
    {
        // After a half-second delay the clouds part 1000 units each way over one second.
        yield return new WaitForSeconds(0.5f);
        LockBtnTran.gameObject.SetActive(false);
        LeftCloudTran.DOLocalMove(new Vector3(-1000, 0, 0), 1);
        RightCloudTran.DOLocalMove(new Vector3(1000, 0, 0), 1);
    }

    IEnumerator ShowLockEffect()
    {
        // This loop has no exit. It stops only when Unity stops the coroutine, for example when
        // the object is deactivated.
        while (true)
        {
            yield return new WaitForSeconds(3);
            LockBtnTran.DOShakePosition(1.0f, new Vector3(10, 0, 0), 10, 90);
            LockBtnTran.DOShakeRotation(1.0f, new Vector3(0, 0, 10), 10, 90);
        }
    }

    void LockBtnOnClick()
    {
        // Opening LockLevelBox runs its Init, which prices the gate from DuplicateBoxManage's
        // current star totals.
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick, 101);
        UIController.Instance.Show(UIBoxType.LockLevelBox);
    }
}
