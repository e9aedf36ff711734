/*
 * Names the sound clips the game plays as string constants, grouped by the stage prefix in each
 * constant's name, with a sound category enum beside them. The category part of each name (SE,
 * BGM, VOICE) matches a member of enumSoundType. The class itself holds only names and does no
 * loading.
 */
using UnityEngine;

/// <summary>
/// NoType is the first member, so it has the value 0 and is the default of any unset field of this
/// type.
/// </summary>
public enum enumSoundType
{
	NoType,
	BGM,
	SE,
	VOICE
}

public static class Load_AudioList
{
	//	st00
	public	const	string 	st00_SE_start	= "start";
	public	const	string	st00_SE_button	= "button";
	public	const	string	st00_SE_subtitle= "subtitle";
	public	const	string	st00_BGM_bgm02	= "bgm02";
	public	const	string	st00_SE_item	= "item";
	public	const	string	st00_SE_cancel	= "cancel";
	public	const	string	st00_SE_itemselect= "itemselect";
	public	const	string	st00_SE_view	= "view";
	/// <summary>
	/// Its value is unlock1, not unlock; st00_SE_unlock2 below holds unlock2.
	/// </summary>
	public	const	string	st00_SE_unlock	= "unlock1";
	public	const	string	st00_SE_unlock2	= "unlock2";
	public	const	string	st00_SE_tobira	= "tobira";
	public	const	string	st00_SE_breaker0= "breaker0";
	public	const	string	st00_SE_hikidashi= "hikidashi";
	public	const	string	st00_SE_reian1	= "reian1";
	public	const	string	st00_SE_reian2	= "reian2";
	public	const	string	st00_SE_nurse	= "nurse";
	public	const	string	st00_SE_mirror	= "mirror";
	public	const	string	st00_SE_tuika	= "tuika";
	public	const	string	st00_SE_tamuro	= "tamuro";
	public	const	string	st00_VOICE_BoogieVoice = "voice";
	public	const	string	st00_SE_zan		= "zan";
	public	const	string	st00_SE_gatagata= "gatagata";
	//	st02
	public	const	string	st02_SE_gata	= "gata";
	public	const	string	st02_SE_door	= "door";
	/// <summary>
	/// Same value as st00_SE_unlock2, so both constants refer to one clip name.
	/// </summary>
	public	const	string	st02_SE_unlock2	= "unlock2";
	public	const	string	st02_SE_boogie1	= "boogie1";
	public	const	string	st02_SE_boogie2	= "boogie2";
	public	const	string	st02_BGM_bgm05	= "bgm05";
	public	const	string	st02_SE_sheet	= "sheet";
	//	st03
	public	const	string	st03_SE_kati	= "kati";
	public	const	string	st03_SE_breaker1= "breaker1";
	public	const	string	st03_SE_breaker2= "breaker2";
	//st04
	public	const	string	st04_SE_alcohol	= "alcohol";
	public	const	string	st04_SE_match	= "match";
	public	const	string	st04_SE_fire1	= "fire1";
	//	st05
	public	const	string	st05_SE_kati1	= "kati1";
	public	const	string	st05_SE_kati2	= "kati2";
	public	const	string	st05_SE_switch	= "switch";
	//	st06
	public	const	string	st06_SE_coin	= "coin";
	public	const	string	st06_SE_number	= "number";
	public	const	string	st06_SE_kinko	= "kinko";
	//	st07
	public	const	string	st07_SE_tuuki1	= "tuuki1";
	public	const	string	st07_SE_tuuki2	= "tuuki2";
	public	const	string	st07_SE_valve	= "valve";
	public	const	string	st07_SE_steam	= "steam";
	//	st08
	public	const	string	st08_SE_nursecall= "nursecall";
	public	const	string	st08_SE_bed		= "bed";
	public	const	string	st08_SE_ashi	= "ashi";
	public	const	string	st08_VOICE_doko	= "doko";
	public	const	string	st08_SE_tobira2	= "tobira2";
	public	const	string	st08_SE_zugon	= "zugon";
	//	st09
	public	const	string	st09_SE_bin		= "bin";
	public	const	string	st09_SE_concent	= "concent";
	public	const	string	st09_SE_bond	= "bond";
	//	st10
	public	const	string	st10_SE_itto	= "itto";
	public	const	string	st10_SE_can		= "can";
	public	const	string	st10_SE_lighter	= "lighter";
	public	const	string	st10_SE_fire2	= "fire2";
	public	const	string	st10_BGM_bgm01	= "bgm01";
	public	const	string	st10_SE_water	= "water";
	/// <summary>
	/// Repeats the value of st00_SE_zan, and st10_SE_tobira2 below repeats the value of
	/// st08_SE_tobira2.
	/// </summary>
	public	const	string	st10_SE_zan		= "zan";
	/// <summary>
	/// Its name marks it as SE although its value begins with voice; only the constant's name
	/// carries the category.
	/// </summary>
	public	const	string	st10_SE_voice6	= "voice6";
	public	const	string	st10_SE_tobira2	= "tobira2";
	public	const	string	st10_SE_hikari	= "hikari";
	public	const	string	st10_BGM_bgm04	= "bgm04";
}
