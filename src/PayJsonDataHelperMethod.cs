/// <summary>
/// Puts an offer's PayJsonData look on a box's widgets.
/// </summary>
public class PayJsonDataHelperMethod
{
	/// <summary>
	/// Text and colors of the hint; the shadow and outline colors only where the label draws them.
	/// </summary>
	public static void SetHintText(PayJsonType payType, EasyFontTextMesh hintText)
	{
		PayJsonData payJsonData = SingletonBase<PayJsonData>.Instance;

		hintText.text = payJsonData.GetHintText(payType);
		hintText.FontColorTop = payJsonData.GetHintTextColor(payType);
		hintText.FontColorBottom = payJsonData.GetHintTextColor(payType);

		if (hintText.EnableShadow)
		{
			hintText.ShadowColor = payJsonData.GetHintTextShadowColor(payType);
		}

		if (hintText.EnableOutline)
		{
			hintText.OutlineColor = payJsonData.GetHintTextOutlineColor(payType);
		}
	}

	public static void SetCloseBtnSprite(PayJsonType payType, tk2dSprite closeSprite)
	{
		closeSprite.SetSprite(SingletonBase<PayJsonData>.Instance.GetCloseBtSprite(payType));
		closeSprite.scale = SingletonBase<PayJsonData>.Instance.GetCloseBtScale(payType);
	}
}
