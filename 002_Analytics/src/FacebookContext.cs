/*
 * Registers itself with Context on Awake and initializes FB. When initialization completes, it
 * sets Initialized, invokes onCompleteFacebookInit and, if facebookPublishInstall is set, calls
 * FB.ActivateApp half a second later.
 */
using System;
using UnityEngine;
using PriveLio;

public class FacebookContext : MonoBehaviour
{
	public Action onCompleteFacebookInit;

	bool _initialized;
	public bool Initialized
	{
		get {
			return this._initialized;
		}
	}

	public bool facebookPublishInstall = true;

	void Awake()
	{
		Context.Facebook = this;
		FB.Init(this.onInitComplete, this.onHideUnity);
	}

	void onInitComplete()
	{
		this._initialized = true;

		if (this.onCompleteFacebookInit != null) {
			this.onCompleteFacebookInit();
		}
		
		if (facebookPublishInstall) {
			TaskManager.DoSecondsAfter(()=>{
				FB.ActivateApp();
			}, 0.5f);
		}
	}

	void InjectExtAd()
	{
	}

	void onHideUnity(bool isGameShown)
	{
		// A timeScale of zero freezes time-scaled game updates while Unity is hidden, and showing
		// the game restores normal speed.
		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	private void SystemAlertCallback(string result)
	{
	}
}
