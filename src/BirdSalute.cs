/*
 * Switches this object's vertex animation by distance to the first car: "jingli" while the squared
 * distance is under 600 (about 24.5 units) and "libi" otherwise.
 */
using UnityEngine;

public  class BirdSalute : MonoBehaviour 
{
    Transform m_car ;
    Transform m_bird ;

    VertexAniSet m_verAniSet ;

	void Start () 
    {
        m_bird = this.transform;
        m_verAniSet = gameObject.GetComponent<VertexAniSet>();
	}

    public void Update()
    {

        if (null == m_car)
        {
            // Retried every frame until car 0 exists; until then Update returns early.
            Car car = TSingleton<CarManager>.Instance.GetCar(0);
            m_car = (null != car) ? car.transform : null;
        }

        if (null == m_car)
        {
            return;
        }

        if ((m_car.position - m_bird.position).sqrMagnitude < 600.0f)
        {
            m_verAniSet.PlayAni("jingli");
        }
        else
        {
             m_verAniSet.PlayAni("libi");
        }
    }
}
