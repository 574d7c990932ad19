/*
 * Holds a static test helper that logs a row of asterisks.
 */
using UnityEngine;

[System.Serializable]
public class Lib : MonoBehaviour
{
	public Lib()
	{
	}
	
	public static void test()
	{
		
		Debug.Log("******************************");
	}
	
	public virtual void Main(){}
}
