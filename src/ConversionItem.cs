/*
 * Drives one conversion row. InitItem reads the recipe and the player's counts, enables the
 * convert collider only when enough material is owned, and redraws the icons, counts and progress
 * bar. Converting spends the material, adds one target item, replays a pulse effect and refreshes
 * both the row and the shared skill box.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ConversionItem : MonoBehaviour
{
	public tk2dSprite TargetIcon;
	
	public tk2dSprite MaterialIcon;	
	public tk2dTextMesh MaterialCount;
	public GameObject ProgressBar;
	
	public EasyFontTextMesh targetDescription;
	
	public ParticleSystem GetParticle;
	
	public BoxCollider ConverBt;
	
	int conversionItemId;
	int curCount;
	int chargeCount;
	string itemType = null;
	string targetItemType = null;
	
	public void InitItem(int id)
	{
		conversionItemId = id;
		itemType = ConversionCenterData.Instance.GetItemType(conversionItemId);
		targetItemType = ConversionCenterData.Instance.GetTargetItemType(conversionItemId);
		chargeCount = ConversionCenterData.Instance.GetMaterialCount(conversionItemId);
		
		curCount = PlayerData.Instance.GetItemNum(itemType);
		
		// The collider is disabled when material is short. ConvertBtOnClick still checks again
		// before spending anything.
		if(curCount < chargeCount)
		{
			ConverBt.enabled = false;
		}
		else
		{
			ConverBt.enabled = true;
		}
		
		SetTargetIcon();
		SetMaterialIcon();
		SetMaterialCount();
		SetDescription();
	}
	
	void SetTargetIcon()
	{	
		TargetIcon.SetSprite(ConversionCenterData.Instance.GetTargetIcon(conversionItemId));
		
		// Sets the tk2d sprite scale, which is separate from the transform scale that
		// ShowGetTargetEffect animates.
		TargetIcon.scale = new Vector3(0.8f, 0.8f, 0.8f);
		
		int count =  PlayerData.Instance.GetItemNum(targetItemType);
		
		TargetIcon.transform.FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + count;
	}
	
	void SetMaterialIcon()
	{
		MaterialIcon.SetSprite(ConversionCenterData.Instance.GetMaterialIcon(conversionItemId));
	}
	
	void SetMaterialCount()
	{
		// Shows the owned and required counts joined by the letter I, so 7 and 3 give "7I3". The
		// bar then gets 7/3 = 2.33, since the ratio is not capped at 1.
		MaterialCount.text = curCount + "I" + chargeCount;
		
		ProgressBar.GetComponent<ProgressBar>().SetProgress((float)curCount / (float)chargeCount);
	}
	
	void SetDescription()
	{
		string des = ConversionCenterData.Instance.GetTargetName(conversionItemId);
		
		targetDescription.text = des;
	}
	
	void ConvertBtOnClick()
	{		
		if(curCount < chargeCount)
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.ClickError);
			return;
		}
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
		
		StartCoroutine("PlayGetSountIE");
		
		// Stopping by name before starting restarts the pulse on repeated taps, rather than
		// running two at once.
		StopCoroutine("ShowGetTargetEffect");
		StartCoroutine("ShowGetTargetEffect");
				
		
		PlayerData.Instance.ReduceItemNum(itemType, chargeCount);
		PlayerData.Instance.AddItemNum(targetItemType, 1);
		
		// Rereads the counts after the trade, so the label, bar and collider reflect the new
		// totals.
		InitItem(conversionItemId);
		
		ConversionCenterControl.Instance.playerSkillBox.Init();
		
		CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.SkillConversion, new string[]{"选择关卡", "Level_" + 
			PlayerData.Instance.GetSelectedLevel()});
	}
	
	IEnumerator PlayGetSountIE()
	{
		yield return new WaitForSeconds(0.5f);
		
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
	}
	
	IEnumerator ShowGetTargetEffect()
	{
		TargetIcon.transform.localScale = Vector3.one;
		
		TargetIcon.transform.DOScale(new Vector3(1.5f, 1.5f ,1.5f), 0.3f).SetEase(Ease.OutBack);
		
		GetParticle.Stop();
		
		yield return new WaitForSeconds(0.3f);
		
		GetParticle.Play();
		TargetIcon.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
	}
}
