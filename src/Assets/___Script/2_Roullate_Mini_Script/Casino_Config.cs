/*
 * Publishes the component as the static Inst in Start and keeps a trim array holding the
 * double-quote character.
 */
using UnityEngine;

public class Casino_Config : MonoBehaviour
{
    public static Casino_Config Inst;
    public char[] trim_char_arry = { '"' };
    void Start()
    {
        Inst = this;
    }
}
