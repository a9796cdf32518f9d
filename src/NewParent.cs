/*
 * After a random delay of 1.2 to 2.2 seconds, moves the object tagged FinishTileChild under the
 * object tagged FinishTileParent and onto its position.
 */
using UnityEngine;

public class NewParent : MonoBehaviour 
{
	GameObject m_parent;
	GameObject m_child;
	
	void Start()
	{
		float delay = Random.Range(1.2f, 2.2f);
		
		Invoke("SetupChildStuff", delay );
	}
	void SetupChildStuff()
	{
		m_parent = GameObject.FindGameObjectWithTag("FinishTileParent");
		m_child = GameObject.FindGameObjectWithTag("FinishTileChild");
		// If either tag finds nothing, no change is made.
		if(m_child && m_parent)
		{
			m_child.transform.parent = m_parent.transform;
			m_child.transform.position = m_parent.transform.position;
		}
		
	}

}
