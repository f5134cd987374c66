/*
 * Reads and writes three settings (locale and two sound volumes) through the injected Model and
 * broadcasts them on the injected dispatcher. After injection, Initialize applies the stored
 * locale. SetItemValue writes a changed value and, for locale, also updates the locale holder and
 * dispatches a locale event. It then sends the full item list through SendSettingItems.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.signal.impl;

public class SettingManager
{
	
	[Inject]
	public Model Model{ get; set;}
	
	[Inject(ContextKeys.CONTEXT_DISPATCHER)]
	public IEventDispatcher EventDispatcher{ get; set; }

	[Inject]
	public GameProperties GameProperties { get; set; }

	/// <summary>
	/// Fixes the order in which GetSettingItems builds its list.
	/// </summary>
	private static SettingItemType[] AllTypes = { 
		SettingItemType.SettingLocale,
		SettingItemType.SoundEffect, 
		SettingItemType.SoundMusic
		};

	[PostConstruct]
	public void Initialize(){
		// The default locale is set first, then replaced by the locale stored in the model.
		LocaleContextHolder.SetLocale(GameProperties.DefaultLocale);
		LocaleContextHolder.SetLocale(Model.GetLocale());
		Debug.Log(String.Format("[Setting] SettingManager Initialized. DefaultLocale {0}", GameProperties.DefaultLocale));
	}

	public void SendSettingItems(){
		EventDispatcher.Dispatch("Setting_ItemValues", GetSettingItems());
	}

	public IEnumerable<SettingItem> GetSettingItems(){
		List<SettingItem> items = new List<SettingItem>();
		foreach(var type in AllTypes){
			items.Add(new SettingItem(type, GetItemValue(type)));
		}
		return items;
	}

	public object GetItemValue(SettingItemType type){
		if(type == SettingItemType.SoundMusic)
		{
			return Model.GetSoundMusicVolume();
		}
		else if(type == SettingItemType.SoundEffect){
			return Model.GetSoundEffectVolume();
		}
		else if(type == SettingItemType.SettingLocale){
			return Model.GetLocale();
		}
		// Any type not listed above yields an empty string rather than null.
		return "";
	}

	public void SetItemValue(SettingItemType type, object value){
		object oldValue = GetItemValue(type);
		// An unchanged value returns early with no write or dispatch; a null current value always
		// proceeds.
		if(oldValue != null && oldValue.Equals(value))
			return;
		
		if(type == SettingItemType.SoundMusic)
		{
			// The boxed value must be a double, so a boxed float or int fails this cast.
			Model.SetSoundMusicVolume((double)value);
		}
		else if(type == SettingItemType.SoundEffect){
			Model.SetSoundEffectVolume((double)value);
		}
		else if(type == SettingItemType.SettingLocale){
			var locale = (string)value;
			Debug.Log(String.Format("[Setting] locale = {0}", locale));
			Model.SetLocale(locale);
			LocaleContextHolder.SetLocale(locale);
			EventDispatcher.Dispatch("Setting_LocaleChanged", value);
		}
		SendSettingItems();
	}
}
