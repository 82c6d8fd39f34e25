/*
 * Shows one child ship at a time: current_index selects the only active child, next and prev step
 * it with wrap-around, and getCurrentShipDescription returns that child's description.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ShipViewerShipHolderScript : MonoBehaviour {

    List<GameObject> children;
    int current_index;

    // Start is called before the first frame update
    void Start() {
        // Start leaves child 0 active to match the initial index of 0.
        for (int i = 1; i < this.transform.childCount; i ++) {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void next() {
        current_index++;
        // With three children, next from index 2 wraps to 0, and prev from 0 goes to 2.
        current_index = current_index % transform.childCount;
        changeEnables();
    }

    public void prev() {
        current_index--;
        if (current_index < 0) {
            current_index = transform.childCount - 1;
        }
        changeEnables();
    }

    void changeEnables() {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            if (i == current_index) {
                child.SetActive(true);
            } else {
                child.SetActive(false);
            }
        }
    }

    public ShipViewerDescirption getCurrentShipDescription() {
        return transform.GetChild(current_index).gameObject.GetComponent<ShipViewerDescirption>();
    }

    // Update is called once per frame
    void Update() {
        
    }
}
