/*
 * Declares a Quest subclass that adds no members of its own.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class StaticQuest : Quest {

}
