/*
 * Plain data holder for one stage; myDolls lists the doll IDs counted toward openRequest.
 */
using UnityEngine;

public class StageData {

    public int myID;
    public int myName;
    public int myExplain;
    public int openRequest;
    public int dollCount;
    public int[] myDolls;
}
