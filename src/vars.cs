using UnityEngine;

public class vars : MonoBehaviour
{
	public float float_var_1;
	public int int_var_1;
	public string string_var_1;


	void Start () 
	{
		GetComponent<Animation>()["forest"].speed = float_var_1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
