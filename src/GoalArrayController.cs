using UnityEngine;
using System.Collections.Generic;

/* Provides a count for completed goals, and removes them from the list
 * to idle efficiency.
 */

public class GoalArrayController : MonoBehaviour {
    private List<GameObject> goals;

    private int completed;


    public void AddGoal(GameObject goal) {
        if(goals == null) { goals = new List<GameObject>(); }
        goals.Add(goal);
    }
    void Update() {
        completed = 0;
        foreach(GameObject g in goals) {
            if(! g) {	// Becomes "null" when destroyed.
                completed++;
            }
        }
    }
    void OnGUI() {
        Rect r = new Rect(Screen.width * 0.2f, Screen.height * 0.01f, Screen.width * 0.2f, Screen.height * 0.1f);
        if(completed >= goals.Count) {
            GUI.Label(r, "Goals are\ncomplete!", OurStyles.LABELLJ(14));
        } else {
            GUI.Label(r, string.Format("Goals:\n" + "{0} / {1}", completed, goals.Count), OurStyles.LABELLJ(14));
        }
    }
}
