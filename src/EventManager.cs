using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Centralise all events here
/// </summary>
public class EventManager {
	#region Singleton
	private static EventManager Instance;
	private EventManager() {}
	public static EventManager GetInstance() {
		// Created on the first request and kept from then on.
		if (Instance == null) 
			Instance = new EventManager();
		return Instance;
	}
	#endregion
	
	#region Delegates and Events
	/*
	 * Use enum instead of string to help prevent spelling mistake and provide certainty
	 * as to the events available
	 * *PascalCase will be used for variable to not mix as to where the variable would be from.
	 */	
	public enum Events {
		// 0
		LoadLevelStart,
		/// <summary>
		/// Values follow declaration order and the numbered markers assume it, so inserting a
		/// member shifts every later value.
		/// </summary>
		LoadLevelProgress,
		LevelActivationAllowed,
		LoadLevelDone,
		PauseGame,
		ResumeGame,
		GestureStateChanged,
		Tabbed,
		Flicked,
		JumpButtonPressed,
		// 10
		SlideButtonPressed,
		DisplayMenu,
		DisplayNotification,		
		ShowHowToPlay,
		EffectsConfettiBurst,
		EffectsConfettiSheet,
		EffectsConfettiSheetStart,
		EffectsConfettiSheetEnd,
		MusicSwitch,
		HandheldVibrate,
		// 20
		CharacterChange,
		BoughtExtraTime,
		BoughtExtraLife,
		InputAllowed,
		InputDisallowed,
		PlayerInitializeStart,
		PlayerInitializeComplete,
		Respawn,
		GameOver,
		TimeOver,
		// 30
		LevelComplete,
		Highscore,
		Enabled,
		Died,
		DealDamage,
		TakeDamage,
		Flipped,
		VerticalTrackToggle,
		AddTime,
		DoubleScore,
		// 40
		WaspTake,
		RespawnCollected,
		CoinCollected,
		PotionCollected,
		PotionApplied,
		FacebookGuiShown,
		FacebookGuiHidden,
        FacebookSharedEvent,
        FacebookInvitedEvent,
        FacebookEventCancelled,
        FacebookEventError
	}
	
	public delegate void EventDelegate(object Sender, Events TypeOfEvent, object Param = null);
	private EventDelegate EventDelegates;
	#endregion
	
	private List< System.Delegate > _LookupEventDelegates;
	private List< System.Delegate > LookupEventDelegates {
		get {
			if (_LookupEventDelegates == null) 
				_LookupEventDelegates = new List< System.Delegate >();
			
			return _LookupEventDelegates;
		}
	}
	/*
	 * This is a loose lookup of preventing duplicate events. However, the user should always implement
	 * booleans to prevent duplicate events as well. (And especially with time sensitive events)
	 */
	public void AddListener(EventDelegate EventDelegate) {
		// Delegates compare equal when they wrap the same method on the same target, so
		// subscribing a freshly created delegate for the same handler again is still ignored.
		if (LookupEventDelegates.Contains(EventDelegate)) {
			return;
		}
		
		LookupEventDelegates.Add(EventDelegate);
		if (EventDelegates == null)
			EventDelegates = EventDelegate;
		else
			EventDelegates += EventDelegate;
	}
	
	public void RemoveListener(EventDelegate EventDelegate) {
		// if not exist, no exception thrown
		if (LookupEventDelegates.Contains(EventDelegate)) {
			// The lookup list holds each delegate at most once, so this removes the single
			// subscription.
			EventDelegates -= EventDelegate;
			LookupEventDelegates.Remove(EventDelegate);
		}
	}
	
	/// <summary>
	/// Every listener receives every event type and must filter on TypeOfEvent itself. If one
	/// listener throws, the listeners after it are not called for that event.
	/// </summary>
	public void RaiseEvent(object Sender, Events TypeOfEvent, object Param = null) {
		if (EventDelegates != null)
			EventDelegates(Sender, TypeOfEvent, Param);
	}
}
