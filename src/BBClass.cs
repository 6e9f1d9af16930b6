/*
 * A subclass can override CD, but can only hide AB; both methods log a fixed text.
 */
using UnityEngine;

public class BBClass {
    public void AB() {
        Debug.Log("BBClass.AB");
    }
    public virtual void CD() {
        Debug.Log("BBClass.CD");
    }
}
