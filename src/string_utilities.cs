/*
 * Helpers for counting and splitting text on a separator, reading digit strings as numbers, and
 * capitalising words.
 */
using UnityEngine;

public class string_utilities : MonoBehaviour {

public SR SR;

void Start(){

	if(SR==null){
		SR = GameObject.Find("Scripts_Reference").GetComponent<SR>();
	}
}

void Update () {





	if(Input.GetKeyUp("l")){
	}
}

public int find_no_of_slots(string txt, string separator){ 
	int count = 0;

	// Deletes the first match each time until none are left; "a,b,c," with "," gives 3.
	while(txt.IndexOf(separator)>-1){
		txt = txt.Remove(txt.IndexOf(separator), separator.Length);
		count = count + 1;	
	}

	return count;
}

int result;
char letter;
public int string_to_int(string text){

	result = 0; 

	for(int i=0;i<text.Length;i++){
		
	     letter = text[i];
	     // Expects digits only. Each character minus 48, the code of '0', is added as the next
	     // decimal place, so "42" gives 4 and then 42.
	     result = 10 * result +  ( letter - 48);
	}

     return result;
}

string[] text_array = new string[1];
string slot_text;
int text_array_index;
public string[] string_to_string_array(string text,string seperator){

	// Makes one slot per separator, so each slot has to end with one. "a,b,c," gives a, b and c,
	// and any text after the last separator is not kept.
	text_array = new string[find_no_of_slots(text,seperator)];
	slot_text = string.Empty;
	text_array_index = 0;
	
	
	for(int i=0;i<text.Length;i++){
		
		// The length test keeps Substring from reading past the end of the text.
		if(i+seperator.Length>text.Length || text.Substring(i,seperator.Length)!=seperator){
			slot_text += text.Substring(i,1);
		}else{
			text_array[text_array_index] = slot_text;
			text_array_index += 1;
			slot_text = string.Empty;
			// Jumps past the rest of a multi-character separator, and the loop's own step adds the
			// last 1.
			i += seperator.Length-1;
		}
	}
	
	
	
	return text_array;
}

public string all_first_letters_capital(string str)
{
	return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
}

public string first_letter_capital(string str)
{
	// Null returns null. Longer strings get only their first character made upper case, and a
	// string of one character, or an empty one, is made upper case whole.
	if (str == null) {
		return null;
	}
	else if (str.Length > 1) {
		return char.ToUpper(str[0]) + str.Substring(1);
	}
	else {
		return str.ToUpper();
	}
}



}
