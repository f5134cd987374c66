/*
 * Checks the SettingManager bound in the first context: the items it lists, the events
 * SetItemValue dispatches and how the locale is chosen. Items renders a list as Type=ValueString
 * pairs in list order, which is SettingLocale, SoundEffect, SoundMusic.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    SettingManager Settings { get { return MVCSContext.firstContext.injectionBinder.GetInstance<SettingManager>(); } }

    string Items(object data)
    {
        return string.Join(",", ((IEnumerable<SettingItem>)data).Select(i => i.Type + "=" + i.ValueString));
    }

    [Fact]
    public void SettingsListAndChangeWithTheirEvents()
    {
        Start("Setting_ItemValues", "Setting_LocaleChanged");
        Assert.Equal("zh_CN", LocaleContextHolder.GetLocale());
        Assert.Equal("SettingLocale=,SoundEffect=1,SoundMusic=1", Items(Settings.GetSettingItems()));

        Settings.SetItemValue(SettingItemType.SoundMusic, 0.5);
        // Each change dispatches the whole item list, so the music value appears as 0.5 beside the
        // others.
        Assert.Equal("SettingLocale=,SoundEffect=1,SoundMusic=0.5", Items(heard[0].data));
        Assert.Equal(0.5f, new List<SettingItem>(Settings.GetSettingItems())[2].ValueFloat);

        Settings.SetItemValue(SettingItemType.SettingLocale, "en_US");
        Assert.Equal("en_US", Heard("Setting_LocaleChanged").data);
        Assert.Equal("en_US", LocaleContextHolder.GetLocale());
        Assert.Equal("en_US", Model.GetLocale());
        // A locale change dispatches both the item list and the new locale, and updates
        // LocaleContextHolder and the model, making three events in all.
        Assert.Equal(3, heard.Count);

        // an unchanged value dispatches nothing
        Settings.SetItemValue(SettingItemType.SoundMusic, 0.5);
        Settings.SetItemValue(SettingItemType.SettingLocale, "en_US");
        Assert.Equal(3, heard.Count);
    }

    [Fact]
    public void TheStoredLocaleWinsOverTheDefault()
    {
        // Stored before Start, the saved Locale replaces the zh_CN default.
        PlayerPrefs.SetString("Locale", "ja_JP");
        Start();
        Assert.Equal("ja_JP", LocaleContextHolder.GetLocale());
    }
}
