using System;
using UnityEngine;

[Serializable]
public class bugRetinaMac : MonoBehaviour
{
	[NonSerialized] static bugRetinaMac instance;

	public static bugRetinaMac GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The first instance to wake keeps the slot. Later copies destroy their whole GameObject,
	/// along with any other components on it.
	/// </summary>
	public virtual void Awake()
	{
		// Unity's equality: a destroyed instance counts as null, so a new one can take over.
		if (instance != null && instance != this)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
