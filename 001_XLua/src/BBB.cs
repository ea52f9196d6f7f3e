/*
 * Copies box collider center and size and local scale from same-named objects under fromTrans onto
 * every EnemyAI2 under toTrans, run from the context menu.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Cryptography;

public class BBB : MonoBehaviour
{
	public Transform	fromTrans;
	public Transform	toTrans;

	[ContextMenu( "CopyScale" )]
	public void CopyScale()
	{
		EnemyAI2[] allEnemys = toTrans.GetComponentsInChildren<EnemyAI2>();
		foreach( var enemy in allEnemys )
		{
			Debug.Log( enemy.transform.name );
			string	name = enemy.gameObject.name;
			Transform	fFrom = fromTrans.Find( name );
			// Find checks direct children by name only, so unmatched enemies keep their values.
			if( fFrom )
			{
				BoxCollider bcTo = enemy.GetComponent<BoxCollider>();
				BoxCollider bcFrom = fFrom.GetComponent<BoxCollider>();
				bcTo.center = bcFrom.center;
				bcTo.size = bcFrom.size;
				enemy.transform.localScale = fFrom.transform.localScale;
			}
		}
	}
}
