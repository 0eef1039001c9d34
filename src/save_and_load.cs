/*
 * Stores twelve values, nine ints followed by three strings, in one binary file. Start picks the
 * path, writes a default record if no file exists, and then loads every field. save_data changes
 * one field in memory and rewrites the whole record, while load_data and load_data_string reread
 * the whole file before returning one field. The file has no header, so its meaning rests only on
 * the field order shared by Start, save_data and load_values.
 */
using UnityEngine;
using System.IO;

public class save_and_load : MonoBehaviour {
	

	private SR SR;

	/// <summary>
	/// Start overwrites this path before the file is created or read.
	/// </summary>
	public string saveFile = "SaveFile.save";

	public int game_purchased = 2;
	public int rate_btn_pressed = 2;
	public int coin_balance = 2;


	
	public int highscore_1 = 0;
	public int highscore_2 = 0;
	public int highscore_3 = 0;

	public int track_2_unlocked = 2;
	public int track_3_unlocked = 2;

	public int CP_active_scale_note_index;
	public string major_chord_progression_database = "cgd,";
	public string minor_chord_progression_database = "cgd,";
	public string CP_active_scale_type = "M";

	// Use this for initialization
	void Start () {

		// In the editor the file sits inside Assets; elsewhere it goes under
		// Application.persistentDataPath.
		if (Application.isEditor) {
			
			saveFile = "Assets/break_fail_1.save";
			
		} else {
			
			saveFile = Application.persistentDataPath +"/break_fail_1.save";
			
		}

			
		if (!File.Exists(saveFile)) {

			using (FileStream fs = File.OpenWrite(saveFile)) {
				
				BinaryWriter bw = new BinaryWriter(fs);

				// This is the default record, written in the order load_values reads it: 2, 2,
				// then coin_balance 0, three high scores of 0, both track values 2, note index 5,
				// then the two progression strings and "M". Ints take four bytes each, and strings
				// carry a length prefix.
				bw.Write(2);


				bw.Write(2);

				bw.Write(0);

				bw.Write(0);
				bw.Write(0);
				bw.Write(0);

				bw.Write(2);
				bw.Write(2);

				bw.Write(5);
				bw.Write(",1234");
				bw.Write(",234");
				bw.Write("M");

				


			}

		} 

		// By this point the file exists, so each load call below reads it.
		set_values();

	
	}

	/// <summary>
	/// Each of these twelve calls reopens and rereads the whole file through load_values.
	/// </summary>
	private void set_values () {

		game_purchased = load_data("game_purchased");

		rate_btn_pressed = load_data("rate_btn_pressed");
		coin_balance = load_data("coin_balance");
		
		highscore_1 = load_data("highscore_1");
		highscore_2 = load_data("highscore_2");
		highscore_3 = load_data("highscore_3");

		track_2_unlocked = load_data("track_2_unlocked");
		track_3_unlocked = load_data("track_3_unlocked");

		CP_active_scale_note_index = load_data("CP_active_scale_note_index");
		major_chord_progression_database = load_data_string("major_chord_progression_database");
		minor_chord_progression_database = load_data_string("minor_chord_progression_database");
		CP_active_scale_type = load_data_string("CP_active_scale_type");


	}

	public void save_data(string which_data, int value = 0, string s_value = "") {

		// OpenWrite does not truncate, so bytes left past a shorter record stay in the file, but
		// load_values stops after the last string and never reads them. When saving a string
		// field, s_value defaults to "", so leaving it out stores an empty string.
		using (FileStream fs = File.OpenWrite(saveFile)) {

			BinaryWriter bw = new BinaryWriter(fs);

			if ("game_purchased" == which_data) {
				game_purchased = value;
			}


			if ("rate_btn_pressed" == which_data) {
				rate_btn_pressed = value;
			}

			if ("coin_balance" == which_data) {
				coin_balance = value;
			}

			if ("highscore_1" == which_data) {
				highscore_1 = value;
			}

			if ("highscore_2" == which_data) {
				highscore_2 = value;
			}

			if ("highscore_3" == which_data) {
				highscore_3 = value;
			}


			if ("track_2_unlocked" == which_data) {
				track_2_unlocked = value;
			}
			
			if ("track_3_unlocked" == which_data) {
				track_3_unlocked = value;
			}

			if ("CP_active_scale_note_index" == which_data) {
				CP_active_scale_note_index = value;
			}
			if ("major_chord_progression_database" == which_data) {
				major_chord_progression_database = s_value;
			}
			if ("minor_chord_progression_database" == which_data) {
				minor_chord_progression_database = s_value;
			}
			if ("CP_active_scale_type" == which_data) {
				CP_active_scale_type = s_value;
			}

			// The whole record is rewritten from memory. For example, save_data("coin_balance",
			// 150) writes 150 as the third int.
			bw.Write(game_purchased);
			bw.Write(rate_btn_pressed);

			bw.Write(coin_balance);

			bw.Write(highscore_1);
			bw.Write(highscore_2);
			bw.Write(highscore_3);

			bw.Write(track_2_unlocked);
			bw.Write(track_3_unlocked);
			 

			bw.Write(CP_active_scale_note_index);
			bw.Write(major_chord_progression_database);
			bw.Write(minor_chord_progression_database);
			bw.Write(CP_active_scale_type);




		}

	}

	/// <summary>
	/// Rereading overwrites any field changed in memory without save_data. A missing file, an
	/// unknown name or a string field's name returns 0.
	/// </summary>
	public int load_data(string which_data) {

		if (File.Exists(saveFile)) {

			load_values();

			if ("game_purchased" == which_data) {
				return game_purchased;
			}

			if ("rate_btn_pressed" == which_data) {
				return rate_btn_pressed;
			}
			
			if ("coin_balance" == which_data) {
				return coin_balance;
			}
			
			if ("highscore_1" == which_data) {
				return highscore_1;
			}
			
			if ("highscore_2" == which_data) {
				return highscore_2;
			}
			
			if ("highscore_3" == which_data) {
				return highscore_3;
			}

			if ("track_2_unlocked" == which_data) {
				return track_2_unlocked;
			}
			
			if ("track_3_unlocked" == which_data) {
				return track_3_unlocked;
			}

			if ("CP_active_scale_note_index" == which_data) {
				return CP_active_scale_note_index;
			}

		}

		return 0;

	}

	/// <summary>
	/// A missing file or a name other than the three string fields returns string.Empty.
	/// </summary>
	public string load_data_string(string which_data) {

		if (File.Exists(saveFile)) {
			
			load_values();
			
			if ("major_chord_progression_database" == which_data) {
				return major_chord_progression_database;
			}
			
			if ("minor_chord_progression_database" == which_data) {
				return minor_chord_progression_database;
			}

			if ("CP_active_scale_type" == which_data) {
				return CP_active_scale_type;
			}

		}
		
		return string.Empty;
		
	}
	

	/// <summary>
	/// The read order must match Start and save_data exactly, or existing saves are misread. A file
	/// shorter than the record makes ReadInt32 or ReadString throw EndOfStreamException.
	/// </summary>
	private void load_values () {
		
		
		using (FileStream fs = File.OpenRead(saveFile)) {
			
			BinaryReader bw = new BinaryReader(fs);
		


			game_purchased = bw.ReadInt32();
			rate_btn_pressed = bw.ReadInt32();


			coin_balance = bw.ReadInt32();

			highscore_1 = bw.ReadInt32();
			highscore_2 = bw.ReadInt32();
			highscore_3 = bw.ReadInt32();

			track_2_unlocked = bw.ReadInt32();
			track_3_unlocked = bw.ReadInt32();

			CP_active_scale_note_index = bw.ReadInt32();
			major_chord_progression_database = bw.ReadString();
			minor_chord_progression_database = bw.ReadString();
			CP_active_scale_type = bw.ReadString();


		}

	}

}
