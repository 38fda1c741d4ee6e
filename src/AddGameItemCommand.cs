/*
 * Button command that adds itemCount of itemID to the store inventory on press. The count is
 * replaced from a remote parameter once the app has initialized.
 */
using IAP;
using System;

public class AddGameItemCommand : ButtonCommand
{
	public GameItemID itemID;

	public int itemCount = 1;

	protected override void Awake()
	{
		base.Awake();
		if (ApplicationInitialization.IsInitialized)
		{
			CheckRemoteCount();
		}
		else
		{
			ApplicationInitialization.InitializedEvent += HandleInit;
		}
	}

	protected override void OnDestroy()
	{
		ApplicationInitialization.InitializedEvent -= HandleInit;
	}

	private void HandleInit()
	{
		ApplicationInitialization.InitializedEvent -= HandleInit;
		CheckRemoteCount();
	}

	private void CheckRemoteCount()
	{
		// The key is VIDEO_AD_ITEM_COUNT_ followed by the upper-cased item ID, with 1 as the
		// fallback, and the result replaces any inspector value.
		itemCount = PluginManagerUtil.GetRemoteParameterInt(RemoteParamName.VIDEO_AD_ITEM_COUNT_.ToString() + itemID.ToString().ToUpper(), 1);
	}

	protected override void HandlePressed(Button button)
	{
		base.HandlePressed(button);
		StoreManager.Instance.AddGameItems(itemID, itemCount);
	}
}
