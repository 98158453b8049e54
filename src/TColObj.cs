/*
 * Forwards Unity's trigger enter, stay and exit messages to delegates that code in the same
 * assembly can set, passing the other collider. A delegate left null makes that message do
 * nothing.
 */
using UnityEngine;

public class TColObj : MonoBehaviour
{
    internal TriggerDelegate triggerEnterDel;
    internal TriggerDelegate triggerStayDel;
    internal TriggerDelegate triggerExitDel;


    void OnTriggerEnter(Collider col)
    {
        if(this.triggerEnterDel != null)
        {
            this.triggerEnterDel(col);
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (this.triggerStayDel != null)
        {
            this.triggerStayDel(col);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (this.triggerExitDel != null)
        {
            this.triggerExitDel(col);
        }
    }
}
