/*
 * Keeps shared string identifiers named for in-app products, plus lists of scene keys and aircraft
 * keys grouped into packs; it has no methods, so other code reads these static fields directly.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour
{
	public static string GAS_INITIALIZED = "GAS_INITIALIZED";
	public static string IAP_ALL_PRODUCTS = "packall";
	public static string IAP_PREMIUM_SUBSCRIBE = "premiumsubscribe";
	public static string IAP_FULL_GAS = "fullgas";
	public static string IAP_PACK_SMALL = "packsmall";
	public static string IAP_PACK_MILITARY = "packmilitary";
	public static string IAP_PACK_COMMERCIAL = "packcommercial";
	public static string IAP_PACK_EUROPE = "europepack";
	public static string IAP_PACK_AMERICA = "northamericapack";
	/// <summary>
	/// These city keys are the same strings LoadAircraftOfMenu compares with the third
	/// underscore-separated part of a mission name to pick the spawn pose and ground material.
	/// </summary>
	public static string[] europeCities = new string[]{"bargteheide", "foggyfield", "gaushornermoor", "heringsdorfairport", "luebeckairport", "stpeter", "wiesbeischiphorst", "winterpark"}; 
	public static string[] northAmericaCities = new string[]{"elfarobeach", "golfcourse", "schollhall", "sportplaza", "summerpark", "tellingstedt"}; 
	//My aircrafts
	public static string[] rcCommercial = new string[]{"arbus_380_neo_emarites","boing_747_8i_lifthanza" }; 
	/// <summary>
	/// Includes the key LoadAircraftOfMenu falls back to when no aircraft has been selected.
	/// </summary>
	public static string[] rcSmall = new string[]{"cezna_182", "cezna_172", "foker_dreidcke_1", "mc_300_bloodhorse", "ailerontrainner"};
	public static string[] rcMilitary = new string[]{"spitfire_super_world_war_2","zero_a6_mitshu","richtofe_red_baron_war_1","fighter_14", "fighter_15", "fighter_22", "corair_fu41_after_world_war", "corair_fu41_world_war_2"}; 

}
