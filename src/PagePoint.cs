using UnityEngine;

/// <summary>
/// A row of page dots, one per page, with the current page's dot lit. The dots are children named
/// Point0, Point1, ... spaced PointSpace apart and centred on this object.
/// </summary>
public class PagePoint : MonoBehaviour
{
	public string OnSpriteName = "PagePointOn";
	public string OffSpriteName = "PagePointOff";
	public float PointSpace = 30;

	private tk2dSprite[] points = new tk2dSprite[0];
	private int pageIndex;

	/// <summary>
	/// With isCreate the dots are made anew for pageCount pages; otherwise the existing dots are
	/// kept and only the lit one changes.
	/// </summary>
	public void Init(int pageCount, int index, bool isCreate)
	{
		if (isCreate)
		{
			for (int i = 0; i < points.Length; i++)
			{
				Destroy(points[i].gameObject);
			}
			points = new tk2dSprite[pageCount];
			float firstX = -PointSpace * (pageCount - 1) / 2f;
			for (int i = 0; i < pageCount; i++)
			{
				GameObject point = new GameObject("Point" + i);
				point.transform.parent = transform;
				point.transform.localPosition = new Vector3(firstX + i * PointSpace, 0, 0);
				point.transform.localScale = Vector3.one;
				points[i] = point.AddComponent<tk2dSprite>();
			}
		}
		pageIndex = index;
		ShowPage();
	}

	/// <summary>
	/// Steps back one page, wrapping from the first to the last, as ModelBox's left button does.
	/// </summary>
	public void PrePage()
	{
		pageIndex--;
		if (pageIndex < 0)
		{
			pageIndex = points.Length - 1;
		}
		ShowPage();
	}

	/// <summary>
	/// Steps on one page, wrapping from the last to the first.
	/// </summary>
	public void NextPage()
	{
		pageIndex++;
		if (pageIndex >= points.Length)
		{
			pageIndex = 0;
		}
		ShowPage();
	}

	private void ShowPage()
	{
		for (int i = 0; i < points.Length; i++)
		{
			points[i].SetSprite(i == pageIndex ? OnSpriteName : OffSpriteName);
		}
	}
}
