/*
 * Bends the scene by pushing a shared _QOffset vector and a _Brightness value to every assigned
 * curve material. Start zeroes the offset, applies it once and orders the materials' render
 * queues. With changInPlayMode set, ChangeDir runs after 10 seconds and then every 20 seconds to
 * pick a direction. Update then drifts the offset each frame until CheckChange sees that
 * direction's limit.
 */
using UnityEngine;

public class SettingMaterial : MonoBehaviour
{
	public Vector4 offset;
	Vector4 changeDetal;
	public bool isChange;
	public bool changInPlayMode;
	public int count;
	public Material[] curveMaterials;
	Vector4[] lowQualityArray = new Vector4[] { new Vector4(-30, -3), new Vector4(30, -3) };
	public float brightness = 5f;
	void Start()
	{
		offset = new Vector4(0, 0, 0, 0);
		changeDetal = Vector4.zero;
		count = 0;
		ChangeMaterials();
		SetMaterialsrenderQueue();
		if (changInPlayMode)
		{
			InvokeRepeating("ChangeDir", 10, 20);
		}
	}

	void SetMaterialsrenderQueue()
	{
		for (int i = 0; i < curveMaterials.Length; i++)
		{
			if (curveMaterials[i] == null)
				continue;
			// Queue follows array order, so element 0 gets 2000 and element 2 gets 2002.
			curveMaterials[i].renderQueue = 2000 + i;
		}
	}

	void ChangeDir()
	{
		// count starts at 0, so the first call turns right, and the cycle runs right, up, down,
		// left.
		count++;
		if (count > 3)
		{
			count = 0;
		}
		switch (count)
		{
		case 0:
			TurnLeft();
			break;
		case 1:
			TurnRight();
			break;
		case 2:
			TurnUp();
			break;
		case 3:
			TurnDown();
			break;
		}
	}


	void ChangeMaterials()
	{
		for (int i = 0; i < curveMaterials.Length; i++)
		{
			if (curveMaterials[i] == null)
				continue;
			curveMaterials[i].SetVector("_QOffset", offset);
			curveMaterials[i].SetFloat("_Brightness", brightness);
		}
	}

	void Update()
	{
		if (!isChange || MonoSingletonBase<GameData>.Instance.IsPause || MonoSingletonBase<GameData>.Instance.isWin)
			return;
		offset += changeDetal;
		ChangeMaterials();

		CheckChange();
	}

	void CheckChange()
	{
		switch (count)
		{
		case 0:
			if (offset.x < -15)
			{
				isChange = false;
			}

			break;
		case 1:
			if (offset.x > 15)
			{
				isChange = false;
			}

			break;
		case 2:
			if (offset.y > 0)
			{
				isChange = false;
			}

			break;
		case 3:
			if (offset.y < -10)
			{
				isChange = false;
			}
			break;
		}
	}

	void TurnLeft()
	{
		// The step is sampled once per turn and reused every frame until the limit, so drift speed
		// depends on the frame time at the moment of turning.
		changeDetal.x = -Time.smoothDeltaTime;
		changeDetal.y = 0;
		isChange = true;
	}

	void TurnRight()
	{
		changeDetal.x = Time.smoothDeltaTime;
		changeDetal.y = 0;
		isChange = true;
	}

	void TurnUp()
	{
		changeDetal.y = Time.smoothDeltaTime;
		changeDetal.x = 0;
		isChange = true;
	}

	void TurnDown()
	{
		changeDetal.y = -Time.smoothDeltaTime;
		changeDetal.x = 0;
		isChange = true;
	}
}
