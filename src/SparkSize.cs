/// <summary>
/// Spark effect intensity levels, ordered from none up to heavy.
/// </summary>
public enum SparkSize
{
    SPARK_NONE,
    SPARK_LOW,
    SPARK_MEDIUM,
    SPARK_HEAVY
}
