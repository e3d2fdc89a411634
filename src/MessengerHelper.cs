/*
 * Survives scene loads and calls Messenger.Cleanup whenever this object is disabled.
 */
using UnityEngine;

/// <summary>
/// 消息事件
/// </summary>
public sealed class MessengerHelper : MonoBehaviour
{

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void OnDisable()
	{
		Messenger.Cleanup();
	}
}
