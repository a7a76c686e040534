/*
 * Samples evenly spaced parameter points along a quadratic Bezier curve from a start, control and
 * end point.
 */
using UnityEngine;

namespace Movie.MyUtils
{
    public class BezierUtils
    {
        private static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            //计算贝塞尔曲线上指定比例的坐标，（Pow:n次方）
            float u = 1 - t;
            float tt = t * t;
            return u * u * p0 + //B(t) = [(1 - t) ^2]*P0 + 2 * [(1 - t) * t]P1 + t^2*P2 
                2f * u * t * p1 +
                tt * p2;
        }

        /// <param name="controlPoint">控制点</param>
        /// <param name="segmentNum">分段数(间距快慢)</param>
        public static Vector3[] GetBezierList( Vector3 startPoint,Vector3 controlPoint, Vector3 endPoint, int segmentNum)
        {
            Vector3[] itemVector = new Vector3[segmentNum];
            // t runs from 1/segmentNum up to 1, so the start point is left out and the last point
            // equals endPoint. segmentNum 4 gives t values 0.25, 0.5, 0.75 and 1, and segmentNum 0
            // gives an empty array.
            for (int i = 1; i <= segmentNum; i++)
            {
                //计算贝塞尔曲线上的点
                itemVector[i - 1] = CalculateQuadraticBezierPoint(i / (float)segmentNum, startPoint, controlPoint, endPoint);
            }
            return itemVector;
        }

    }
}
