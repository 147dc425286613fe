/*
 * Calls Init on each inspector-assigned database, in array order.
 */
using UnityEngine;


public class DBsInitializer : MonoBehaviour
{
    [SerializeField] DBClass[] dbs;

	public void Init ()
    {
        foreach (var db in dbs)
        {
            db.Init();
        }
	}
}
