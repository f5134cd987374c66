/*
 * Pairs a setting type with its raw value and exposes string, int and float views, converted
 * through ConvertUtils on each read.
 */
using System;


public class SettingItem
{
	public SettingItemType Type{ get; set; }
	public object Value{ get; set; }

	public string ValueString{ get { return ConvertUtils.ConvertTo<string>(Value); } }
	public int ValueInt{ get { return ConvertUtils.ConvertTo<int>(Value); } }
	public float ValueFloat { get { return ConvertUtils.ConvertTo<float>(Value); } }


	public SettingItem(SettingItemType type, object value){
		Type 	= type;
		Value 	= value;
	}
}
