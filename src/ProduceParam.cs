/*
 * Carries an equipment id and an equipment count together as one object.
 */
using QuadeNo;
using UnityEngine;

public class ProduceParam : System.Object
{
    public uint equipId;
    public int equipNum;
}
