// Stand-in for GameAnalytics' GameAnalytics (GameAnalyticsSDK), written from the game's callers:
// records every event sent (readable by tests) and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// Sends the game's analytics events: here they are recorded and printed.
	/// </summary>
	public class GameAnalytics : MonoBehaviour
	{
		#region Fields
		/// <summary>
		/// Static and never cleared, so events from earlier tests in the same run stay here. The
		/// real SDK keeps no such list; it sends the events.
		/// </summary>
		private static readonly List<string> recordedEvents = new List<string>();
		#endregion

		#region Properties
		/// <summary>
		/// Gets the events sent so far, oldest first, e.g. "progression Complete:World:Level".
		/// </summary>
		public static List<string> RecordedEvents { get { return GameAnalytics.recordedEvents; } }
		#endregion

		#region Methods
		/// <summary>
		/// Sends a progression event of one level.
		/// </summary>
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			GameAnalytics.Record(string.Format("progression {0}:{1}", progressionStatus, progression01));
		}

		/// <summary>
		/// Sends a progression event of two levels.
		/// </summary>
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
		{
			GameAnalytics.Record(string.Format("progression {0}:{1}:{2}", progressionStatus, progression01, progression02));
		}

		/// <summary>
		/// Sends a progression event of three levels.
		/// </summary>
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03)
		{
			GameAnalytics.Record(string.Format("progression {0}:{1}:{2}:{3}", progressionStatus, progression01, progression02, progression03));
		}

		/// <summary>
		/// Sends a design event.
		/// </summary>
		public static void NewDesignEvent(string eventName)
		{
			GameAnalytics.Record(string.Format("design {0}", eventName));
		}

		/// <summary>
		/// Sends a design event with a value.
		/// </summary>
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			GameAnalytics.Record(string.Format("design {0} {1}", eventName, eventValue));
		}

		/// <summary>
		/// Sends a resource event: an amount of a currency gained (Source) or spent (Sink) for an item.
		/// </summary>
		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			GameAnalytics.Record(string.Format("resource {0}:{1}:{2}:{3}:{4}", flowType, currency, amount, itemType, itemId));
		}

		private static void Record(string gameAnalyticsEvent)
		{
			GameAnalytics.recordedEvents.Add(gameAnalyticsEvent);
			Debug.Log("GameAnalytics: " + gameAnalyticsEvent);
		}
		#endregion
	}
}
