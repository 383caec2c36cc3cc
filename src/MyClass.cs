/*
 * Logs a shared static string to the Unity console and returns 4.
 */
using UnityEngine;

public class MyClass
{
    public static string myString = "This is my string from my class in my assembly";
   
    public int LogMyString()
    {
        Debug.Log(myString);
        return 4;
    }
}
