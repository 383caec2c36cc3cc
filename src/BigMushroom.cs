/*
 * A lazily created single instance that passes a big-mushroom use on to the given car and does
 * nothing for a null car.
 */
using UnityEngine;

public class BigMushroom
{
    private static BigMushroom instance = null;

    public static BigMushroom Instance
    {
        get 
        {
            if ( instance == null )
            {
                instance = new BigMushroom();
            }
            return instance;
        }
    }

    public void UseBigMushroom(Car car)
    {
        if (car != null)
        {
            car.UseBigMushroom();
        }
    }
} 
