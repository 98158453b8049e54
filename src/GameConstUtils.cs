/*
 * Gathers the client's tuning values in one static class. Most members are read-only properties
 * that call CGameConst.GetGameConst, GetGameConstArray or GetGameConstString with a string key on
 * each access. They return whatever CGameConst holds at that moment, and this class keeps no copy.
 * A few getters adjust the looked-up value with a floor, a fallback for a sentinel, or a derived
 * sum. The remaining members are values fixed in code: literal spell and monster ids, UI offsets,
 * a shared animation curve, colors and ordering tables for the double-race bracket, held in public
 * static fields that any code can reassign at run time.
 */
using UnityEngine;
using System.Collections.Concurrent;

public class GameConstUtils
{

	/// <summary>
	/// A const, so its value is copied into each call site when compiled; changing it needs a
	/// rebuild of every assembly that reads it, unlike the table-backed properties below.
	/// </summary>
	public const int max_team_member = 50;
	#region gameconst

	/// <summary>
	/// Each of these three getters builds a fresh four-element array on every read, so a caller can
	/// change its copy without affecting later readers; the cost is one allocation per access,
	/// which matters when these are read inside per-frame loops.
	/// </summary>
	static public int[] array_pic_top { get { return new int[]{ 70, 97, 124, 152 }; } }
	static public int[] array_pic_middle { get { return new int[]{ -90, -70, -50, -30 }; } }
	static public int[] array_pic_bottom { get { return new int[]{ -143, -143, -143, -143 }; } }

	/// <summary>
	/// Unlike the scalar getters, this one goes through GetGameConstArray; the key string equals
	/// the property name, and that pattern holds for every table-backed member in the region.
	/// </summary>
	static public int[] array_id_money{ get { return CGameConst.GetGameConstArray ("array_id_money"); } }

	/// <summary>
	/// The string passed to GetGameConst is what the table is searched by, so a property can be
	/// renamed freely but its key literal must stay exactly as written.
	/// </summary>
	static public int id_default_madel { get { return CGameConst.GetGameConst ("id_default_madel"); } }
	static public int module_inventory { get { return CGameConst.GetGameConst ("module_inventory"); } }

	/// <summary>
	/// Each of these reads the table again on every access, so a value that CGameConst replaces at
	/// run time shows up on the next read without any reset here.
	/// </summary>
	static public int max_level { get { return CGameConst.GetGameConst ("max_level"); } }
	static public int max_inventory_num { get { return CGameConst.GetGameConst ("max_inventory_num"); } }
	static public int max_battle_save_count { get { return CGameConst.GetGameConst ("max_battle_save_count"); } }
	static public int max_potential { get { return CGameConst.GetGameConst ("max_potential"); } }
	static public int max_gold { get { return CGameConst.GetGameConst ("max_gold"); } }
	static public int num_vip_give_diamond { get { return CGameConst.GetGameConst ("num_vip_give_diamond"); } }
	static public int num_vip_daily_diamond { get { return CGameConst.GetGameConst ("num_vip_daily_diamond"); } }
	/// <summary>
	/// Derived rather than stored: the give amount plus thirty days of the daily amount, computed
	/// from two fresh lookups; for example give 300 and daily 100 give 300 + 100 * 30 = 3300.
	/// </summary>
	static public int num_vip_total_diamond { get { return num_vip_give_diamond+num_vip_daily_diamond*30; } }
	static public int num_vip_income_addtion { get { return CGameConst.GetGameConst ("num_vip_income_addtion"); } }
	static public int num_child_travel_diamond_income_addtion { get { return CGameConst.GetGameConst ("num_child_travel_diamond_income_addtion"); } }
	static public int max_can_buy_vip  { get { return CGameConst.GetGameConst ("max_can_buy_vip"); } }
	/// <summary>
	/// Clamped from below by Mathf.Max, so a missing or small table value never yields less than
	/// 1000; a stored 0 or 500 returns 1000, while 3000 returns 3000 unchanged.
	/// </summary>
	static public int num_connect_out_time { get { return Mathf.Max (1000, CGameConst.GetGameConst ("num_connect_out_time")); } }

	static public int num_accelerate_max_diamond { get { return CGameConst.GetGameConst ("num_accelerate_max_diamond"); } }

	static public int num_battle_up_speed_round { get { return CGameConst.GetGameConst ("num_battle_up_speed_round"); } }
	static public int max_battle_round { get { return CGameConst.GetGameConst ("max_battle_round"); } }
	/// <summary>
	/// A stored 0 is treated as unset and replaced by 2f; any other value is turned into a float
	/// through the ToFloat_10000 extension, so callers always receive a float even though the table
	/// holds ints.
	/// </summary>
	static public float num_battle_up_speed { get { int v = CGameConst.GetGameConst ("num_battle_up_speed"); return v == 0 ? 2f : v.ToFloat_10000 (); } }
	static public int num_check_accelerate { get { return CGameConst.GetGameConst ("num_check_accelerate"); } }
	static public int num_accelerate_time { get { return CGameConst.GetGameConst ("num_accelerate_time"); } }

	static public int max_play_ads_num { get { return CGameConst.GetGameConst ("max_play_ads_num"); } }
	static public int time_direct_reward { get { return CGameConst.GetGameConst ("time_direct_reward"); } }
	static public int time_ads_min_duration { get { return CGameConst.GetGameConst ("time_ads_min_duration"); } }
	/// <summary>
	/// A stored 0 is mapped to int.MaxValue, so callers comparing against this flag see the largest
	/// possible int instead of zero when the key is absent or zero.
	/// </summary>
	static public int advert_play_flag { get {int v=  CGameConst.GetGameConst ("advert_play_flag"); return v == 0 ? int.MaxValue : v; } }
	/// <summary>
	/// Unlike the other getters, this one passes -1 as a second argument and treats a -1 result as
	/// unset, falling back to 5000; so a stored 0 is returned as 0, and only -1 selects the
	/// fallback.
	/// </summary>
	static public int ads_poly_pct { get {int v=  CGameConst.GetGameConst ("ads_poly_pct", -1); return v == -1 ? 5000 : v; } }

	/// <summary>
	/// These two flags are true only when the stored value equals exactly 1; 0, 2 or any other
	/// number reads as false.
	/// </summary>
	static public bool wechat_pay_open { get { return CGameConst.GetGameConst ("wechat_pay_open") == 1; } }
	static public bool passport_find_account { get { return CGameConst.GetGameConst ("passport_find_account") == 1; } }
	static public int time_recover_recruit_hero { get { return CGameConst.GetGameConst ("time_recover_recruit_hero"); } }
	static public int max_recruit_hero_num { get { return CGameConst.GetGameConst ("max_recruit_hero_num"); } }

	/// <summary>
	/// The spell ids from here down are literals, not table lookups, so they stay the same whatever
	/// data CGameConst loads; the ids are not in numeric order, so code must not infer one from its
	/// neighbours.
	/// </summary>
	static public int id_normal_attack_spell { get { return 1101000010; } }
	static public int id_subspell_start { get { return 1102000000; } }
	static public int id_dizzy_spell { get { return 1102000004; } }
	static public int id_chaos_spell { get { return 1102000006; } }
	static public int id_sleep_spell { get { return 1102000007; } }
	static public int id_assist_spell { get { return 1102000015; } }
	static public int id_revenge_spell { get { return 1102000016; } }
	static public int id_demon_spell { get { return 1102000017; } }
	static public int id_omamori_spell { get { return 1102000010; } }
	static public int id_vision_spell { get { return 1102000009; } }
	static public int id_pluviose_spell { get { return 1102000008; } }

	/// <summary>
	/// A literal status code compared against map event state; it does not come from the table.
	/// </summary>
	static public int MapEventFinishStatus{ get { return 9; } }

	/// <summary>
	/// The skip-time pair below has a separate vip key, so the two limits can differ and callers
	/// must choose which one to read.
	/// </summary>
	static public int time_passport_time_out{ get { return CGameConst.GetGameConst ("time_passport_time_out"); } }
	static public int max_battle_skip_time{ get { return CGameConst.GetGameConst ("max_battle_skip_time"); } }
	static public int max_battle_skip_time_vip{ get { return CGameConst.GetGameConst ("max_battle_skip_time_vip"); } }

	static public int max_career_transfer_step{ get { return CGameConst.GetGameConst ("max_career_transfer_step"); } }
	static public int num_start_hero_prefix_size{ get { return CGameConst.GetGameConst ("num_start_hero_prefix_size"); } }
	static public int cost_diamond_study_spell{ get { return CGameConst.GetGameConst ("cost_diamond_study_spell"); } }
	static public int cost_diamond_discard_spell{ get { return CGameConst.GetGameConst ("cost_diamond_discard_spell"); } }
	static public int max_team_level_up{ get { return CGameConst.GetGameConst ("max_team_level_up"); } }
	/// <summary>
	/// The array getters here return whatever GetGameConstArray gives for the key; their length and
	/// meaning per index are set by the table data, so callers must check bounds before indexing.
	/// </summary>
	static public int[] array_attack_spell_study_num{ get { return CGameConst.GetGameConstArray ("array_attack_spell_study_num"); } }
	static public int[] array_passive_spell_study_num{ get { return CGameConst.GetGameConstArray ("array_passive_spell_study_num"); } }
	static public int[] array_passive_talent_study_num{ get { return CGameConst.GetGameConstArray ("array_passive_talent_study_num"); } }
	static public int[] array_passive_quality{ get { return CGameConst.GetGameConstArray ("array_passive_quality"); } }
	static public int[] array_passive_recover_cost_diamond{ get { return CGameConst.GetGameConstArray ("array_passive_recover_cost_diamond"); } }
	static public int num_passive_first_study_cost_potential{ get { return CGameConst.GetGameConst ("num_passive_first_study_cost_potential"); } }
	static public int num_diamond_change_player_name{ get { return CGameConst.GetGameConst ("num_diamond_change_player_name"); } }
	static public int num_gold_change_hero_name{ get { return CGameConst.GetGameConst ("num_gold_change_hero_name"); } }
	static public int num_plant_cost_seed{ get { return CGameConst.GetGameConst ("num_plant_cost_seed"); } }
	static public int[] array_career_transfer_level{ get { return CGameConst.GetGameConstArray ("array_career_transfer_level"); } }
	static public int[] array_unlock_plant_cost_diamond{ get { return CGameConst.GetGameConstArray ("array_unlock_plant_cost_diamond"); } }
	static public int[] array_unlock_plant_cost_gold{ get { return CGameConst.GetGameConstArray ("array_unlock_plant_cost_gold"); } }
	static public int[] array_cup_challenge_num{ get { return CGameConst.GetGameConstArray ("array_cup_challenge_num"); } }
	static public int[] array_cup_race_knockout_rank { get { return CGameConst.GetGameConstArray ("array_cup_race_knockout_rank"); } }
	static public int[] array_cup_race_knockout_battle_time { get { return CGameConst.GetGameConstArray ("array_cup_race_knockout_battle_time"); } }

	/// <summary>
	/// Travel stamina is split into a success cost, a fail cost, a cap and a recovery time, each a
	/// separate key read independently.
	/// </summary>
	static public int num_travel_stamina_success{ get { return CGameConst.GetGameConst ("num_travel_stamina_success"); } }
	static public int num_travel_stamina_fail{ get { return CGameConst.GetGameConst ("num_travel_stamina_fail"); } }
	static public int max_travel_stamina{ get { return CGameConst.GetGameConst ("max_travel_stamina"); } }
	static public int time_recover_travel_stamina{ get { return CGameConst.GetGameConst ("time_recover_travel_stamina"); } }
	static public int time_plant_grow{ get { return CGameConst.GetGameConst ("time_plant_grow"); } }
	static public int max_cup_race_knockout_group_grade{ get { return CGameConst.GetGameConst ("max_cup_race_knockout_group_grade"); } }
	static public int max_junior_race_pk_npc_challenge_num{ get { return CGameConst.GetGameConst ("max_junior_race_pk_npc_challenge_num"); } }
	static public int max_junior_race_pk_player_challenge_num{ get { return CGameConst.GetGameConst ("max_junior_race_pk_player_challenge_num"); } }
	static public int max_grade_race_challenge_num{ get { return CGameConst.GetGameConst ("max_grade_race_challenge_num"); } }
	static public int id_grade_race_battle_setting{ get { return CGameConst.GetGameConst ("id_grade_race_battle_setting"); } }
	static public int min_grade_race_format_hero{ get { return CGameConst.GetGameConst ("min_grade_race_format_hero"); } }
	static public int max_grade_race_format_hero{ get { return CGameConst.GetGameConst ("max_grade_race_format_hero"); } }
	static public int num_junior_race_pk_player_upgrade_rank{ get { return CGameConst.GetGameConst ("num_junior_race_pk_player_upgrade_rank"); } }
	static public int max_grade_race_group_member{ get { return CGameConst.GetGameConst ("max_grade_race_group_member"); } }
	static public int max_grade_race_upgrade_num{ get { return CGameConst.GetGameConst ("max_grade_race_upgrade_num"); } }
	static public int max_grade_race_degrade_num{ get { return CGameConst.GetGameConst ("max_grade_race_degrade_num"); } }
	static public int time_grade_race_start_challenge{ get { return CGameConst.GetGameConst ("time_grade_race_start_challenge"); } }
	static public int time_grade_race_end_challenge{ get { return CGameConst.GetGameConst ("time_grade_race_end_challenge"); } }
		
	/// <summary>
	/// The only string-valued constant, read through GetGameConstString rather than the int
	/// lookups.
	/// </summary>
	static public string name_npc{ get { return CGameConst.GetGameConstString ("name_npc"); } }

	static public int max_grade_race_level{ get { return CGameConst.GetGameConst ("max_grade_race_level"); } }
	static public int max_grade_race_refresh_day{ get { return CGameConst.GetGameConst ("max_grade_race_refresh_day"); } }
	/// <summary>
	/// These two are int arrays although named as times; each element comes straight from the table
	/// with no conversion here.
	/// </summary>
	static public int[] time_double_race_group_battle{ get { return CGameConst.GetGameConstArray ("time_double_race_group_battle"); } }
	static public int[] time_double_race_knockout_battle{ get { return CGameConst.GetGameConstArray ("time_double_race_knockout_battle"); } }
	static public int num_race_challenge_twice_battle{ get { return CGameConst.GetGameConst ("num_race_challenge_twice_battle"); } }

	static public int max_prestige_quest_finish{ get { return CGameConst.GetGameConst ("max_prestige_quest_finish"); } }
	static public int open_prestige_quest_level{ get { return CGameConst.GetGameConst ("open_prestige_quest_level"); } }
	static public int num_start_prestige_level{ get { return CGameConst.GetGameConst ("num_start_prestige_level"); } }
	static public int id_expedition{ get { return CGameConst.GetGameConst ("id_expedition"); } }
	static public int num_expedition_challenge{ get { return CGameConst.GetGameConst ("num_expedition_challenge"); } }
	static public int num_min_expedition_hero{ get { return CGameConst.GetGameConst ("num_min_expedition_hero"); } }
	static public int num_max_expedition_hero{ get { return CGameConst.GetGameConst ("num_max_expedition_hero"); } }
	static public int max_expedition_battle_num{ get { return CGameConst.GetGameConst ("max_expedition_battle_num"); } }

	/// <summary>
	/// Array-valued settings for expedition and mystery store; their layout is set by the table.
	/// </summary>
	static public int[] array_expedition_addtion{ get { return CGameConst.GetGameConstArray ("array_expedition_addtion"); } }
	static public int[] array_expedition_format_condition{ get { return CGameConst.GetGameConstArray ("array_expedition_format_condition"); } }
	static public int[] array_mystery_store_fresh_cost_diamond{ get { return CGameConst.GetGameConstArray ("array_mystery_store_fresh_cost_diamond"); } }

	/// <summary>
	/// Study, restudy and exchange costs are each split into diamond and gold keys where both
	/// currencies apply, so callers pick the key by currency.
	/// </summary>
	static public int num_draw_talent_book_cost_potential{ get { return CGameConst.GetGameConst ("num_draw_talent_book_cost_potential"); } }
	static public int num_draw_passive_book_cost_potential{ get { return CGameConst.GetGameConst ("num_draw_passive_book_cost_potential"); } }
	static public int num_race_guess_cost_diamond{ get { return CGameConst.GetGameConst ("num_race_guess_cost_diamond"); } }
	static public int num_race_guess_cost_gold{ get { return CGameConst.GetGameConst ("num_race_guess_cost_gold"); } }
	static public int num_race_guess_reward_diamond{ get { return CGameConst.GetGameConst ("num_race_guess_reward_diamond"); } }
	static public int num_race_guess_reward_gold{ get { return CGameConst.GetGameConst ("num_race_guess_reward_gold"); } }
	static public int time_race_guess_lock{ get { return CGameConst.GetGameConst ("time_race_guess_lock"); } }
	static public int num_stamina_exchange_once{ get { return CGameConst.GetGameConst ("num_stamina_exchange_once"); } }
	static public int num_diamond_exchange_stamina_cost{ get { return CGameConst.GetGameConst ("num_diamond_exchange_stamina_cost"); } }
	static public int num_exchange_stamina{ get { return CGameConst.GetGameConst ("num_exchange_stamina"); } }
	static public int num_exchange_stamina_vip{ get { return CGameConst.GetGameConst ("num_exchange_stamina_vip"); } }
	static public int cost_gold_study_spell{ get { return CGameConst.GetGameConst ("cost_gold_study_spell"); } }
	static public int cost_diamond_restudy_spell{ get { return CGameConst.GetGameConst ("cost_diamond_restudy_spell"); } }
	static public int cost_gold_restudy_all_spell{ get { return CGameConst.GetGameConst ("cost_gold_restudy_all_spell"); } }
	static public int num_work_group_gold_addition{ get { return CGameConst.GetGameConst ("num_work_group_gold_addition"); } }
	static public int min_can_food_produce_batch_num{ get { return CGameConst.GetGameConst ("min_can_food_produce_batch_num"); } }
	static public int max_food_procude_batch_num{ get { return CGameConst.GetGameConst ("max_food_procude_batch_num"); } }
	static public int max_food_cook_color{ get { return CGameConst.GetGameConst ("max_food_cook_color"); } }

	/// <summary>
	/// Note that num_recruit_lock_cost_diamond below returns an array despite its num_ prefix, so
	/// it must be indexed, not used as a scalar.
	/// </summary>
	static public int id_recruit_item{ get { return CGameConst.GetGameConst ("id_recruit_item"); } }
	static public int[] num_recruit_lock_cost_diamond{ get { return CGameConst.GetGameConstArray ("num_recruit_lock_cost_diamond"); } }

	/// <summary>
	/// The broadcast keys are plain ints fetched per read; nothing here checks their range.
	/// </summary>
	static public int broadcast_cup_race_champion{ get { return CGameConst.GetGameConst ("broadcast_cup_race_champion"); } }
	static public int broadcast_work_group{ get { return CGameConst.GetGameConst ("broadcast_work_group"); } }
	static public int broadcast_prestige_up{ get { return CGameConst.GetGameConst ("broadcast_prestige_up"); } }
	static public int broadcast_first_event{ get { return CGameConst.GetGameConst ("broadcast_first_event"); } }
	static public int id_first_charge_reward{ get { return CGameConst.GetGameConst ("id_first_charge_reward"); } }
	static public int max_travel_progress_num{ get { return CGameConst.GetGameConst ("max_travel_progress_num"); } }
	static public int[] array_trial_battle{ get { return CGameConst.GetGameConstArray ("array_trial_battle"); } }

	/// <summary>
	/// Tower values are per-activity daily counts, rob limits, a ratio cap and score weights, all
	/// read as raw ints with no scaling applied here.
	/// </summary>
	static public int num_tower_fa_mu_daily{ get { return CGameConst.GetGameConst ("num_tower_fa_mu_daily"); } }
	static public int num_tower_da_di_shu_daily{ get { return CGameConst.GetGameConst ("num_tower_da_di_shu_daily"); } }
	static public int num_tower_zhao_gong_daily{ get { return CGameConst.GetGameConst ("num_tower_zhao_gong_daily"); } }
	static public int num_tower_find_player_consume_gold{ get { return CGameConst.GetGameConst ("num_tower_find_player_consume_gold"); } }
	static public int num_tower_robbed{ get { return CGameConst.GetGameConst ("num_tower_robbed"); } }
	static public int num_tower_rob{ get { return CGameConst.GetGameConst ("num_tower_rob"); } }
	static public int max_tower_zhao_gong_ratio{ get { return CGameConst.GetGameConst ("max_tower_zhao_gong_ratio"); } }
	static public int score_tower_da_di_shu_you_nian_shu{ get { return CGameConst.GetGameConst ("score_tower_da_di_shu_you_nian_shu"); } }
	static public int score_tower_zhao_gong_career{ get { return CGameConst.GetGameConst ("score_tower_zhao_gong_career"); } }
	static public int score_tower_zhao_gong_species{ get { return CGameConst.GetGameConst ("score_tower_zhao_gong_species"); } }

	/// <summary>
	/// The revive cost below is an array, read like the other array getters, while the daily and
	/// win limits are scalars.
	/// </summary>
	static public int train_sp_daily_max{ get { return CGameConst.GetGameConst ("train_sp_daily_max"); } }
	static public int train_sp_max_win_num{ get { return CGameConst.GetGameConst ("train_sp_max_win_num"); } }
	static public int[] train_sp_revive_consume_diamond{ get { return CGameConst.GetGameConstArray ("train_sp_revive_consume_diamond"); } }

	/// <summary>
	/// The enum member's name becomes the lookup key, so renaming a ModuleType member changes which
	/// table entry is read; an unknown name gets whatever GetGameConst returns for a missing key.
	/// </summary>
	static public int GetNewModuleUnlockLevel (ModuleType ty) { return CGameConst.GetGameConst (ty.ToString ()); }
	#endregion

	#region code const

	/// <summary>
	/// One curve instance shared by every user: it rises from 0 at time 0 to 1 at time 0.5 and
	/// returns to 0 at time 1, so evaluating at 0.25 lands between 0 and 1 on the rising side;
	/// editing its keys changes it for all callers.
	/// </summary>
	static public AnimationCurve ani_curve_liner_back = new AnimationCurve(
		new Keyframe(0f, 0f),
		new Keyframe(0.5f, 1f),
		new Keyframe(1f, 0f)
	);

	/// <summary>
	/// From here on the values are plain public static fields, not constants, so any code can
	/// overwrite them and every later reader sees the new value.
	/// </summary>
	static public int top_with_hp = 50;
	/// <summary>
	/// Two colors, a bright green and a darker green, built from 0–255 channel values divided by
	/// 255f because Unity's Color takes floats in the 0–1 range.
	/// </summary>
	static public Color[] color_battle_remain_role = new Color[]{ new Color (20 / 255f, 1f, 0 / 255f), new Color (25 / 255f, 154 / 255f, 0 / 255f) };

	/// <summary>
	/// A literal monster id fixed in code rather than taken from the table.
	/// </summary>
	static public int id_monster_default = 1201001001;

	/// <summary>
	/// Battle hp cap held as a code value, independent of the table-backed max_level and similar
	/// limits above.
	/// </summary>
	static public int max_battle_hp = 10000;
	static public int max_career_growth = 10;
	static public int max_hero_inventory_capacity = 200;

	/// <summary>
	/// Cup race sizing: four members per group and a knockout field of 256, both code values not
	/// read from the table.
	/// </summary>
	static public int max_cup_race_group_member = 4;
	static public int max_cup_race_knockout_num = 256;

	//大小judge计算使用，新加战斗进程快进模式大于该值为快进模式
	static public int max_battle_simple_process_hp = 500;
	/// <summary>
	/// A plain field with a default of 4; no getter guards it from reassignment.
	/// </summary>
	static public int max_develop_hero_num = 4;

	//根据双败赛赛制算出来的分组赛必须按顺序进行的赛事编号
	static public string[] array_double_race_vs_group_win_0 = new string[]{ "A1", "B2", "C1", "D2", "E1", "F2", "G1", "H2", "B1", "A2", "D1", "C2", "F1", "E2", "H1", "G2" };
	/// <summary>
	/// Each of these arrays lists match codes in a fixed order; the lengths halve as the suffix
	/// rises, 16 for suffixes 0 and 1, 8 for 2 and 3, 4 for 4 and 5, 2 for 6 and 7.
	/// </summary>
	static public string[] array_double_race_vs_group_lose_0 = new string[]{ "A3", "B4", "C3", "D4", "E3", "F4", "G3", "H4", "B3", "A4", "D3", "C4", "F3", "E4", "H3", "G4" };
	/// <summary>
	/// The lose arrays with odd suffixes alternate an L-prefixed code and a W-prefixed code for the
	/// same group letter, so entries come in adjacent pairs and must stay in that order.
	/// </summary>
	static public string[] array_double_race_vs_group_lose_1 = new string[]{ "LA11", "WA10", "LB11", "WB10", "LC11", "WC10", "LD11", "WD10", "LE11", "WE10", "LF11", "WF10", "LG11", "WG10", "LH11", "WH10" };
	static public string[] array_double_race_vs_group_win_2 = new string[]{ "WA11", "WB11", "WC11", "WD11", "WE11", "WF11", "WG11", "WH11" };
	static public string[] array_double_race_vs_group_lose_2 = new string[]{ "LA21", "LB21", "LC21", "LD21", "LE21", "LF21", "LG21", "LH21" };
	static public string[] array_double_race_vs_group_lose_3 = new string[]{ "LA31", "WA30", "LB31", "WB30", "LC31", "WC30", "LD31", "WD30" };
	static public string[] array_double_race_vs_group_win_4 = new string[]{ "WA31", "WB31", "WC31", "WD31" };
	static public string[] array_double_race_vs_group_lose_4 = new string[]{ "LA41", "LB41", "LC41", "LD41" };
	static public string[] array_double_race_vs_group_lose_5 = new string[]{ "LA51", "WA50", "LB51", "WB50" };
	static public string[] array_double_race_vs_group_win_6 = new string[]{ "WA51", "WB51" };
	static public string[] array_double_race_vs_group_lose_6 = new string[]{ "LA61", "LB61" };
	static public string[] array_double_race_vs_group_lose_7 = new string[]{ "WA70", "LA71" };
	/// <summary>
	/// Eight entries, one per suffix 0 to 7; even indexes hold 8, 4, 2 and 1, which is half the
	/// length of the matching even-suffix lose array (16, 8, 4, 2), and odd indexes hold 0.
	/// </summary>
	static public int[] array_double_race_lose_min_match_index = new int[]{ 8, 0, 4, 0, 2, 0, 1, 0 };
	/// <summary>
	/// No initializer, so it is 0 until some code assigns it.
	/// </summary>
	static public int num_career_book;

	/// <summary>
	/// Two quality thresholds that happen to share the value 3 but are separate fields and can be
	/// changed on their own.
	/// </summary>
	static public int quality_prestige = 3;
	static public int quality_decorate = 3;
	/// <summary>
	/// A literal race id fixed in code, plus a pass count of 1 used as a rank threshold.
	/// </summary>
	static public int id_race_history_champion_race = 1325000002;
	static public int rank_pass_num = 1;
	#endregion
}
