/*
 * Shows one of three spark effect objects, low, medium or heavy, matching the size last set by the
 * ship's updateSparks, or none of them.
 */
using UnityEngine;

public class SparkScript : MonoBehaviour {
    public GameObject low;
    public GameObject med;
    public GameObject high;
    private SparkSize sparksize;

    void Start() {
        low.SetActive(false);
        med.SetActive(false);
        high.SetActive(false);
    }

    public void setSparkSize(SparkSize newsparksize) {
        this.sparksize = newsparksize;
    }

    private void Update() {
        // The size is reapplied every frame, so a new size takes effect on the next Update with
        // exactly one effect active, or none for SPARK_NONE.
        if (this.sparksize == SparkSize.SPARK_NONE) {
            low.SetActive(false);
            med.SetActive(false);
            high.SetActive(false);
        } else if (this.sparksize == SparkSize.SPARK_LOW) {
            low.SetActive(true);
            med.SetActive(false);
            high.SetActive(false);
        } else if (this.sparksize == SparkSize.SPARK_MEDIUM) {
            low.SetActive(false);
            med.SetActive(true);
            high.SetActive(false);
        } else if (this.sparksize == SparkSize.SPARK_HEAVY) {
            low.SetActive(false);
            med.SetActive(false);
            high.SetActive(true);
        }
    }
}
