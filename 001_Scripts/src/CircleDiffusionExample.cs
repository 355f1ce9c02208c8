/*
 * Spawns prefab copies at points from Mellenex.Game.CircleDiffusion around a chosen origin when
 * the component starts. It also carries two manual test routines: one times distance calls over
 * randomly placed positions, and one logs a random integer. Only the point spawning runs from
 * Start.
 */
using System.Diagnostics;
using UnityEngine;

public class CircleDiffusionExample : MonoBehaviour
{
    [Header("第一次生成")][SerializeField]public int numberOfPointsA = 10;
    [SerializeField] public float radiusA = 5f;
    [SerializeField] public Vector2 originA = new Vector2(0f, 0f);
    
    public int numberOfObjects = 10000; // 对象数量
    public float radius = 100f; // 随机位置的半径
    public Vector2 targetPosition = new Vector2(5, 5);
    
    //目标范围
    public Vector2Int mRange = new Vector2Int(-1, 2);
    public GameObject prefab;
    private Vector2[] objectPositions;

    void Start()
    {
        GeneratePoints(numberOfPointsA, radiusA, originA);
    }

    private void GeneratePoints(int numberOfPoints, float radius, Vector2 origin)
    {
        for (int i = 0; i < numberOfPoints; i++)
        {
            // The loop index is passed as the first argument with the radius and origin, and the
            // returned 2D point is placed on the XY plane at z = 0.
            Vector2 randomPoint = Mellenex.Game.CircleDiffusion.GetRandomPositionInCircle(i, radius, origin);
            GameObject pointObject = Instantiate(prefab, new Vector3(randomPoint.x, randomPoint.y, 0f), Quaternion.identity);
        }
    }

    void DisTest()
    {
        // 随机生成对象的位置
        objectPositions = new Vector2[numberOfObjects];
        // Each axis is drawn independently, so positions fill a square of side 2 × radius around
        // the origin, not a circle.
        for (int i = 0; i < numberOfObjects; i++)
        {
            objectPositions[i] = new Vector2(
                Random.Range(-radius, radius),
                Random.Range(-radius, radius));
        }

        // 计算到目标位置的距离
        Stopwatch stopwatch = new Stopwatch();
        // The stopwatch starts after the positions exist, so only the distance loop is timed.
        stopwatch.Start();

        for (int i = 0; i < numberOfObjects; i++)
        {
            float distance = Vector2.Distance(objectPositions[i], targetPosition);
        }

        stopwatch.Stop();
        UnityEngine.Debug.Log("Time taken to calculate distances: " + stopwatch.Elapsed.TotalMilliseconds.ToString("N10") + " ms");
    }

    void RandomTest()
    {
        // The int overload excludes the upper bound, so the default range (-1, 2) logs -1, 0 or 1.
        UnityEngine.Debug.Log(Random.Range(mRange.x, mRange.y));
    }
}
