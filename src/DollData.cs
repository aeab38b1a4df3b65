/*
 * Plain data holder for one doll row; Utillity.SaveAccount reads its myID.
 */
using UnityEngine;

public class DollData {

    public int myID;
    public string prefabPos;
	public int myGrade;
    public int myRoomPos;
}
