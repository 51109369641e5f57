using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the scene builders share: children by name, and the wiring a scene file held.
/// </summary>
public static class SceneTools
{
	public static GameObject Child(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		if (parent != null)
		{
			child.transform.SetParent(parent, false);
		}
		return child;
	}

	public static T Add<T>(Transform parent, string name) where T : Component
	{
		T component = Child(parent, name).AddComponent<T>();
		Wire(component);
		return component;
	}

	/// <summary>
	/// Rows named prefix + number, from the first number on, each with its component wired.
	/// </summary>
	public static void Rows<T>(Transform parent, string prefix, int first, int count) where T : Component
	{
		for (int i = first; i < first + count; i++)
		{
			Add<T>(parent, prefix + i);
		}
	}

	/// <summary>
	/// Gives each public field of the component that holds an object, a transform or a component,
	/// and is still empty, a child of its own named after the field; the game's own components on
	/// those children are wired in turn.
	/// </summary>
	public static void Wire(Component component)
	{
		foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (field.GetValue(component) != null)
			{
				continue;
			}
			if (type == typeof(GameObject))
			{
				field.SetValue(component, Child(component.transform, field.Name));
			}
			else if (type == typeof(Transform))
			{
				field.SetValue(component, Child(component.transform, field.Name).transform);
			}
			else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Component part = Child(component.transform, field.Name).AddComponent(type);
				field.SetValue(component, part);
				if (type.Assembly == typeof(SceneTools).Assembly)
				{
					Wire(part);
				}
			}
		}
	}

	/// <summary>
	/// The shop's layouts of what is bought and what comes with it.
	/// </summary>
	public static void Counts(GameObject doubleCoin, params GameObject[] layouts)
	{
		doubleCoin.AddComponent<EasyFontTextMesh>();
		foreach (GameObject layout in layouts)
		{
			Child(layout.transform, "BuyCountText").AddComponent<EasyFontTextMesh>();
			Child(layout.transform, "BuyIconSprite").AddComponent<tk2dSprite>();
			Child(layout.transform, "GiftCountText").AddComponent<EasyFontTextMesh>();
			Child(layout.transform, "GiftIconSprite").AddComponent<tk2dSprite>();
		}
	}

	/// <summary>
	/// The full-level gifts of an upgrade part: GiftItem1 and GiftItem2 with their name and count.
	/// </summary>
	public static void FullLevelGifts(Transform giftList)
	{
		for (int i = 1; i <= 2; i++)
		{
			GameObject gift = Child(giftList, "GiftItem" + i);
			gift.AddComponent<tk2dSprite>();
			Child(gift.transform, "NameText").AddComponent<EasyFontTextMesh>();
			Child(gift.transform, "CountText").AddComponent<tk2dTextMesh>();
		}
	}

	/// <summary>
	/// The buy buttons' colliders, which the pay boxes resize.
	/// </summary>
	public static void ButtonColliders(Transform root)
	{
		foreach (Transform part in root.GetComponentsInChildren<Transform>(true))
		{
			if (part.name == "BuyBtn")
			{
				part.gameObject.AddComponent<BoxCollider>();
			}
		}
	}

	/// <summary>
	/// Builds a prefab as an asset and registers it for Resources.Load.
	/// </summary>
	public static GameObject Prefab(string path, Func<GameObject> build)
	{
		GameObject prefab = EngineLoop.CreateAsset(build);
		EngineLoop.RegisterPrefab(path, prefab);
		return prefab;
	}

	/// <summary>
	/// A prefab of one component, wired.
	/// </summary>
	public static GameObject Prefab<T>(string path, Action<T> finish = null) where T : Component
	{
		return Prefab(path, () =>
		{
			T component = new GameObject(typeof(T).Name).AddComponent<T>();
			Wire(component);
			if (finish != null)
			{
				finish(component);
			}
			return component.gameObject;
		});
	}
}
