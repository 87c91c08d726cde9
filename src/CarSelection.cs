/*
 * Drives a car picker. The visible car model and its indicator dot follow a clamped index, and
 * each change is broadcast through the static OnChangeCar event. This component handles that event
 * itself, refreshing the display and showing the select button only for unlocked cars. Cars are
 * matched to ItemInfo assets by comparing GameObject names with item keys, and balls needs at
 * least as many entries as cars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
	public static CarSelection instance;
	int currentIndex_R;
	/// <summary>
	/// Clamps to 0..cars.Count-1, so Left at the first car or Right at the last leaves the index
	/// unchanged. It notifies only when the stored index really moves.
	/// </summary>
	public int currentIndex
	{
		get
		{
			return currentIndex_R;
		}
		set
		{
			int lastIndex = currentIndex_R;
			if (value < 0)
				currentIndex_R = 0;
			else if (value >= cars.Count)
				currentIndex_R = cars.Count - 1;
			else
				currentIndex_R = value;

			if(lastIndex != currentIndex_R)
				NotifyChangeCar();
		}
	}
	public Button selectButton;
	public List<GameObject> cars;
	public List<Image> balls;

	public delegate void EventHandler();
	public static event EventHandler OnChangeCar;
	public static void NotifyChangeCar()
	{
		if (OnChangeCar != null)
		{
			OnChangeCar();
		}
	}

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		OnChangeCar += ChangeCar;
		currentIndex = GetIndexByItem(GuiManager.GetSelectedItem());
		// Called explicitly because the setter stays silent when the index already equals the
		// selected car's.
		NotifyChangeCar();
	}

	void OnDisable ()
	{
		currentIndex = GetIndexByItem(GuiManager.GetSelectedItem());
		// Resets the view to the saved selection before unsubscribing, so the last ChangeCar run
		// shows the chosen car rather than the last one browsed.
		NotifyChangeCar();
		OnChangeCar -= ChangeCar;
	}

	public void Left ()
	{
		currentIndex--;
	}
	public void Right ()
	{
		currentIndex++;
	}
	public void Select ()
	{
		var selectedItem = GetItemByIndex(currentIndex);
		selectedItem.SelectItem();
	}

	void ChangeCar ()
	{
		ShowCurrentCar(currentIndex);
		selectButton.gameObject.SetActive(GetCurrentItem().unlocked);
	}
	void ShowCurrentCar (int index)
	{
		for (int i = 0; i < cars.Count; i++)
		{
			cars[i].SetActive(index==i);
			balls[i].color = index==i ? new Color32(181,191,87,255) : new Color32(27,27,27,255);
		}
	}
	public ItemInfo GetCurrentItem()
	{
		return GetItemByIndex(currentIndex);
	}
	public ItemInfo GetItemByIndex(int index)
	{
		ItemInfo item = null;
		foreach (var carItem in GuiManager.items)
		{
			if (carItem.key == cars[index].name)
			{
				item = carItem;
				break;
			}
		}
		return item;
	}

	public int GetIndexByItem(ItemInfo item)
	{
		int index = 0;
		
		for (int i = 0; i < cars.Count; i++)
		{
			if (cars[i].name == item.key)
			{
				index = i;
				break;
			}
		}
		return index;
	}
}
