/*
 * Wraps the GameAnalytics SDK. Initialize instantiates the serialized GameAnalytics object under
 * this manager's transform. Each Submit overload logs its arguments through RENVEVIATools.Log and
 * forwards them unchanged to the matching static GameAnalytics event method. Progression events
 * take one to three nested progression levels, design events can carry an optional numeric value,
 * and resource events record a currency flow for an item.
 */
using RENVEVIA;
using RENVEVIA.UI;
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// For more information, goto: http://beta.gameanalytics.com/docs/unity-sdk
/// For the current documentation, goto: http://gameanalytics.github.io/GA-SDK-UNITY/api/GameAnalyticsSDK.html
/// </summary>
public class AnalyticsManager : RENVEVIAManagerInstance<AnalyticsManager>
{
	[HideInInspector, SerializeField]
	private GameAnalytics gameAnalyticsObject;

	public override void Initialize()
	{
		base.Initialize();

		// The instantiated instance is discarded; the Submit methods call GameAnalytics statically
		// and never reference it.
		gameAnalyticsObject.InstantiateObject(transform);
	}

	public void SubmitProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
	{
		RENVEVIATools.Log("[NewProgressionEvent] progressionStatus={0}, progression01={1}", false, progressionStatus, progression01);
		GameAnalytics.NewProgressionEvent(progressionStatus, progression01);
	}

	public void SubmitProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
	{
		RENVEVIATools.Log("[NewProgressionEvent] progressionStatus={0}, progression01={1}, progression02={2}", false, progressionStatus, progression01, progression02);
		GameAnalytics.NewProgressionEvent(progressionStatus, progression01, progression02);
	}

	/// <summary>
	/// The three strings are successive progression levels, outermost first, so each call reports
	/// one point in a three-deep hierarchy.
	/// </summary>
	public void SubmitProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
	{
		RENVEVIATools.Log("[NewProgressionEvent] progressionStatus={0}, progression01={1}, progression02={2}, progression03={3}", false, progressionStatus, progression01, progression02, progression03);
		GameAnalytics.NewProgressionEvent(progressionStatus, progression01, progression02, progression03);
	}

	public void SubmitDesignEvent(string eventName)
	{
		RENVEVIATools.Log("[NewDesignEvent] eventName={0}", false, eventName);
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void SubmitDesignEvent(string eventName, float eventValue)
	{
		RENVEVIATools.Log("[NewDesignEvent] eventName={0}, eventValue={1}", false, eventName, eventValue);
		GameAnalytics.NewDesignEvent(eventName, eventValue);
	}

	/// <summary>
	/// flowType marks whether the amount of currency entered the economy (source) or left it
	/// (sink), and itemType with itemId says what it was spent on or gained from.
	/// </summary>
	public void SubmitResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
	{
		RENVEVIATools.Log("[NewResourceEvent] flowType={0}, currency={1}, amount={2}, itemType={3}, itemId={4}", false, flowType, currency, amount, itemType, itemId);
		GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
	}
}
