using UnityEngine;

public class MushroomGolden : MonoBehaviour {
    private float m_LifeTime = 0.0f;
    private float LIFE_TIME = 5.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    //  add time
        m_LifeTime += Time.deltaTime;
        // After 5 s the car's prop is dropped and this component, not the car, is removed.
        if ( m_LifeTime > LIFE_TIME )
        {
            this.GetComponent<Car>().DropProp(false);
            Destroy( this );
        }
	}
}
