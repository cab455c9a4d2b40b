/*
 * Moves, rotates and scales the Transform t over time using coroutines: paths through waypoints
 * (in world space, in local space, or following Transforms), straight moves, endless
 * there-and-back loops, Euler rotations, and scale tweens that can pause. Each kind of motion
 * keeps one Coroutine handle (pathInst, rotationInst, scaleInst), so starting a motion stops the
 * running one of the same kind, while different kinds run side by side. Movement and rotation
 * coroutines finish by calling the callback in the holder from getPathAction or getRotationAction,
 * so that getter must be called first. Every tween steps an index from 0 to 1 by Time.deltaTime
 * times a rate, lerps, waits a frame and then snaps to its end value.
 */
using UnityEngine;
using System.Collections;

namespace BRARORIA.BhagBhura1_0_1
{
    public class TransformExtension : MonoBehaviour
    {
        /// <summary>
        /// Holds the callback that the movement coroutines run when a path or move completes; the
        /// field is protected internal so the enclosing coroutines can read and call it.
        /// </summary>
        public class PathAction
        {
            protected internal System.Action action;

            public PathAction()
            {
            }
            /// <summary>
            /// 値を設定する
            /// </summary>
            /// <param name="a">System.Action.</param>
            public void SetAction(System.Action a)
            {
                action = a;
            }
        }

        /// <summary>
        /// Plays the same role as PathAction, but for the rotation coroutine and StopRotation, so
        /// the rotation callback and the movement callback are set separately.
        /// </summary>
        public class RotationAction
        {
            protected internal System.Action action;

            public RotationAction()
            {
            }
            /// <summary>
            /// 値を設定する
            /// </summary>
            /// <param name="a">System.Action.</param>
            public void SetAction(System.Action a)
            {
                action = a;
            }
        }

        /// <summary>
        /// The Transform that every coroutine moves, rotates or scales; set it here or through
        /// setTransform before any motion starts, because each coroutine reads it on its first
        /// step.
        /// </summary>
        public Transform t;

        //Path用
        Coroutine pathInst;
        /// <summary>
        /// Callback holder shared by every movement coroutine; each getPathAction call replaces it
        /// and StopMove nulls it, so getPathAction must run again before the next movement reaches
        /// its end, where pAction.action is read.
        /// </summary>
        PathAction pAction;
        /// <summary>
        /// Only PathTransform uses this: it makes the start delay apply to the first lap and not to
        /// looped restarts.
        /// </summary>
        private bool isDelay = true;

        //回転用
        Coroutine rotationInst;
        RotationAction rAction;

        //スケーリング用
        Coroutine scaleInst;
        /// <summary>
        /// While true, Scaling_Coroutine keeps yielding frames without advancing its index, so the
        /// scale freezes and the remaining time is kept.
        /// </summary>
        bool isScalePause;
        /// <summary>
        /// The scale captured by Scaling so that StopScaling(true) can restore it.
        /// </summary>
        Vector3 startScl = new Vector3();

        public void setTransform(Transform t)
        {
            this.t = t;
        }

        public PathAction getPathAction()
        {
            // Each call replaces the shared holder, so a holder obtained earlier is no longer the
            // one the coroutines call.
            pAction = new PathAction();
            return pAction;
        }

        public void Path(Vector3[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            // All movement methods share pathInst, so this also cancels a PathTransform, a
            // MoveInTime or a loop that is already running.
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(Path_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
        }

        IEnumerator Path_Coroutine(Vector3[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            yield return new WaitForSeconds(delay);
            // The current position goes first, so the first segment runs from where t is now to
            // the first waypoint; an empty wayPoint gives no segments and t just snaps back to its
            // start.
            Vector3[] pathPoints = new Vector3[wayPoint.Length + 1];
            pathPoints[0] = t.position;
            for (int i = 1; i < pathPoints.Length; i++)
            {
                pathPoints[i] = wayPoint[i - 1];
            }
            float[] d = new float[pathPoints.Length - 1];
            float totalDistance = 0;
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = Vector3.Distance(pathPoints[i], pathPoints[i + 1]);
                totalDistance += d[i];
            }
            float[] timeRatio = new float[pathPoints.Length - 1];
            for (int i = 0; i < timeRatio.Length; i++)
            {
                // Each segment gets a share of time in proportion to its length, and rate is
                // 1/(share*time), so the segment lasts share*time; for example, segments of 3 and
                // 1 units with time 2 give shares 0.75 and 0.25, rates of about 0.667 and 2 per
                // second, so the segments take 1.5 s and 0.5 s.
                timeRatio[i] = d[i] / totalDistance;
                // A zero-length segment gets a share of 0 and so an infinite rate, which means it
                // is crossed in a single frame.
                float ratio = 1 / timeRatio[i];
                float rate = ratio / time;
                float index = 0;
                Vector3 startPostion = pathPoints[i];
                while (index < 1)
                {
                    Vector3 nextPosition = Vector3.Lerp(startPostion, pathPoints[i + 1], index);
                    if (isLookAt)
                        t.LookAt(nextPosition);
                    t.position = nextPosition;
                    // When index passes 1, t is left slightly short of the segment's end; the next
                    // segment starts from its exact start point, and the snap after the loops puts
                    // t exactly on the last point.
                    index += Time.deltaTime * rate;
                    yield return 0;
                }
            }
            // pathPoints[wayPoint.Length] is the last waypoint.
            t.position = pathPoints[wayPoint.Length];
            if (pAction.action != null)
                pAction.action();
            // A looped restart waits the delay again and takes t's position, now the last
            // waypoint, as its start, so every later lap begins with a segment from the last
            // waypoint back to the first.
            if (isLoop)
            {
                pathInst = StartCoroutine(Path_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
            }
        }

        public void PathTransform(Transform[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            // Set before StartCoroutine, since the coroutine reads it in its first step.
            isDelay = true;
            pathInst = StartCoroutine(PathTransform_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
        }

        IEnumerator PathTransform_Coroutine(Transform[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            // isDelay turns false after the first wait and only PathTransform sets it again, so
            // looped restarts begin at once.
            if (isDelay)
            {
                yield return new WaitForSeconds(delay);
                isDelay = !isDelay;
            }
            Transform[] pathPoints = new Transform[wayPoint.Length + 1];
            // t itself is the first point; its position is read once for the distances and once
            // per segment as startPosition, so moving t does not shift where a segment starts.
            pathPoints[0] = t;
            for (int i = 1; i < pathPoints.Length; i++)
            {
                pathPoints[i] = wayPoint[i - 1];
            }
            float[] d = new float[pathPoints.Length - 1];
            float totalDistance = 0;
            for (int i = 0; i < d.Length; i++)
            {
                // Distances are measured once per lap from the positions at that moment, while the
                // Lerp below reads each waypoint's current position every frame, so a moving
                // waypoint is followed but the time shares stay fixed for the lap.
                d[i] = Vector3.Distance(pathPoints[i].position, pathPoints[i + 1].position);
                totalDistance += d[i];
            }
            for (int i = 0; i < d.Length; i++)
            {
                float tr = d[i] / totalDistance;
                // This equals 1/(tr*time), so a segment with share tr lasts tr*time seconds, as in
                // Path_Coroutine.
                float rate = 1 / time / tr;
                float index = 0;
                Vector3 startPosition = pathPoints[i].position;
                while (index < 1)
                {
                    Vector3 nextPosition = Vector3.Lerp(startPosition, pathPoints[i + 1].position, index);
                    if (isLookAt)
                        t.LookAt(nextPosition);
                    t.position = nextPosition;
                    index += Time.deltaTime * rate;
                    yield return 0;
                }
            }
            t.position = pathPoints[wayPoint.Length].position;
            if (pAction.action != null)
                pAction.action();
            if (isLoop)
            {
                pathInst = StartCoroutine(PathTransform_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
            }
        }

        /// <summary>
        /// With isParform true, the path callback runs at once as if the movement had finished; in
        /// both cases the coroutine stops and both the handle and the callback holder are cleared,
        /// so getPathAction must be called again before the next movement ends.
        /// </summary>
        public void StopMove(bool isParform)
        {
            if (isParform)
            {
                if (pathInst != null)
                    StopCoroutine(pathInst);
                if (pAction != null && pAction.action != null)
                    pAction.action();
            }
            else
            {
                if (pathInst != null)
                    StopCoroutine(pathInst);
            }
            pathInst = null;
            pAction = null;
        }

        public void LocalPath(Vector3[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(LocalPath_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
        }

        IEnumerator LocalPath_Coroutine(Vector3[] wayPoint, float delay, float time, bool isLoop, bool isLookAt)
        {
            yield return new WaitForSeconds(delay);
            Vector3[] pathPoints = new Vector3[wayPoint.Length + 1];
            // Works in local coordinates: the start and the waypoints are relative to t's parent,
            // and the final snap writes localPosition.
            pathPoints[0] = t.localPosition;
            for (int i = 1; i < pathPoints.Length; i++)
            {
                pathPoints[i] = wayPoint[i - 1];
            }
            float[] d = new float[pathPoints.Length - 1];
            float totalDistance = 0;
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = Vector3.Distance(pathPoints[i], pathPoints[i + 1]);
                totalDistance += d[i];
            }
            float[] timeRatio = new float[pathPoints.Length - 1];
            for (int i = 0; i < timeRatio.Length; i++)
            {
                timeRatio[i] = d[i] / totalDistance;
                float ratio = 1 / timeRatio[i];
                float rate = ratio / time;
                float index = 0;
                Vector3 startPostion = pathPoints[i];
                while (index < 1)
                {
                    Vector3 nextPosition = Vector3.Lerp(startPostion, pathPoints[i + 1], index);
                    // LookAt takes a world point, so the local one goes through the parent.
                    if (isLookAt)
                        t.LookAt(t.parent != null ? t.parent.TransformPoint(nextPosition) : nextPosition);
                    t.localPosition = nextPosition;
                    index += Time.deltaTime * rate;
                    yield return 0;
                }
            }
            t.localPosition = pathPoints[wayPoint.Length];
            if (pAction.action != null)
                pAction.action();
            if (isLoop)
            {
                pathInst = StartCoroutine(LocalPath_Coroutine(wayPoint, delay, time, isLoop, isLookAt));
            }
        }

        public void MoveInTime(Vector3 targetPosition, float time)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(MoveInTime_Coroutine(targetPosition, time));
        }

        IEnumerator MoveInTime_Coroutine(Vector3 targetPosition, float time)
        {
            // A time of 0 gives an infinite rate, so the move completes after a single frame.
            float rate = 1 / time;
            float index = 0;
            // Uses localPosition, so targetPosition is taken as relative to t's parent.
            Vector3 startPosition = t.localPosition;
            while (index < 1)
            {
                t.localPosition = Vector3.Lerp(startPosition, targetPosition, index);
                index += Time.deltaTime * rate;
                yield return 0;
            }
            // The callback runs before the final snap, so at that moment t may still be slightly
            // short of targetPosition.
            if (pAction.action != null)
                pAction.action();
            t.localPosition = targetPosition;
        }

        public void MoveInTimeWithTransform(Transform target, float time)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(MoveInTimeWithTransform_Coroutine(target, time));
        }

        IEnumerator MoveInTimeWithTransform_Coroutine(Transform target, float time)
        {
            float rate = 1 / time;
            float index = 0;
            Vector3 startPosition = t.localPosition;
            while (index < 1)
            {
                // target.localPosition is read every frame, so a target that moves during the
                // tween is followed, and the final snap uses its latest value.
                t.localPosition = Vector3.Lerp(startPosition, target.localPosition, index);
                index += Time.deltaTime * rate;
                yield return 0;
            }
            if (pAction.action != null)
                pAction.action();
            t.localPosition = target.localPosition;
        }

        public void MoveInLoop(Vector3 targetPosition, float time)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(MoveInLoop_Coroutine(targetPosition, time));
        }

        IEnumerator MoveInLoop_Coroutine(Vector3 targetPosition, float time)
        {
            Vector3[] positions = new Vector3[3];
            positions[0] = t.localPosition;
            positions[1] = targetPosition;
            positions[2] = t.localPosition;
            // Two legs, out and back, each take half of time: rate = (1/0.5)/time, so time 4 gives
            // 0.5 per second and 2 s per leg.
            float timeRatio = 0.5f;
            for (int i = 0; i < positions.Length - 1; i++)
            {
                float ratio = 1 / timeRatio;
                float rate = ratio / time;
                float index = 0;
                Vector3 startPosition = positions[i];
                while (index < 1)
                {
                    t.localPosition = Vector3.Lerp(startPosition, positions[i + 1], index);
                    index += Time.deltaTime * rate;
                    yield return 0;
                }
            }

            t.localPosition = positions[positions.Length - 1];
            if (pAction.action != null)
                pAction.action();
            // There is no isLoop flag: the coroutine always restarts itself after the callback,
            // until StopMove or another movement call replaces pathInst; the restart reads
            // t.localPosition again, which the snap has just set to the original start.
            pathInst = StartCoroutine(MoveInLoop_Coroutine(targetPosition,time));
        }

        public void MoveInLoopTransform(Transform target, float time)
        {
            if (pathInst != null) StopCoroutine(pathInst);
            pathInst = StartCoroutine(MoveInLoopTransform_Coroutine(target, time));
        }

        IEnumerator MoveInLoopTransform_Coroutine(Transform target, float time)
        {
            // A rate of 2/time makes each of the two legs last time/2, matching MoveInLoop.
            float rate = 2 / time;
            float index = 0;
            Vector3 startPosition = t.localPosition;
            while (index < 1)
            {
                t.localPosition = Vector3.Lerp(startPosition, target.localPosition, index);
                index += Time.deltaTime * rate;
                yield return 0;
            }
            index = 0;
            while (index < 1)
            {
                // The return leg also reads target.localPosition every frame, so it starts from
                // wherever the target is now.
                t.localPosition = Vector3.Lerp(target.localPosition, startPosition, index);
                index += Time.deltaTime * rate;
                yield return 0;
            }
            t.localPosition = startPosition;
            if (pAction.action != null)
                pAction.action();
            // Restarts after every round trip and runs until StopMove or another movement call
            // replaces pathInst.
            pathInst = StartCoroutine(MoveInLoopTransform_Coroutine(target, time));
        }

        public RotationAction getRotationAction()
        {
            rAction = new RotationAction();
            return rAction;
        }

        public void RotationInTime(Vector3 target, float time)
        {
            if (rotationInst != null) StopCoroutine(rotationInst);
            rotationInst = StartCoroutine(RotationInTime_Coroutine(target, time));
        }

        IEnumerator RotationInTime_Coroutine(Vector3 target, float time)
        {
            // target holds Euler angles in degrees and is applied as a world rotation through
            // t.rotation.
            Quaternion targetRotation = Quaternion.Euler(target);
            float rate = 1 / time;
            float index = 0;
            Quaternion startRotation = t.rotation;
            while (index < 1)
            {
                t.rotation = Quaternion.Lerp(startRotation, targetRotation, index);
                index += Time.deltaTime * rate;
                yield return 0;
            }
            t.rotation = targetRotation;
            // getRotationAction must have been called before the rotation finishes, because
            // rAction.action is read here and StopRotation sets rAction to null.
            if (rAction.action != null)
                rAction.action();
        }

        /// <summary>
        /// Works like StopMove, but for the rotation handle and the rotation callback holder.
        /// </summary>
        public void StopRotation(bool isActionPerform)
        {
            if (isActionPerform)
            {
                if (rotationInst != null)
                    StopCoroutine(rotationInst);
                if (rAction != null && rAction.action != null)
                    rAction.action();
            }
            else
            {
                if (rotationInst != null)
                    StopCoroutine(rotationInst);
            }
            rotationInst = null;
            rAction = null;
        }

        public void Scaling(Vector3 targetScale, float time, bool isLoop)
        {
            if (scaleInst != null) StopCoroutine(scaleInst);
            scaleInst = StartCoroutine(Scaling_Coroutine(targetScale, time, isLoop));
            // startScl is read after StartCoroutine has run the coroutine's first step; that step
            // writes the Lerp at index 0, which is the current scale, so the value read is the
            // scale before the tween.
            startScl = t.localScale;
            isScalePause = false;
        }

        IEnumerator Scaling_Coroutine(Vector3 targetScale, float time, bool isLoop)
        {
            Vector3[] scales;
            float timeRatio;
            // With isLoop, the tween goes to targetScale and back, each half taking time/2;
            // without it, a single leg takes the whole time.
            if (isLoop)
            {
                scales = new Vector3[3];
                scales[0] = t.localScale;
                scales[1] = targetScale;
                scales[2] = t.localScale;
                timeRatio = 0.5f;
            }
            else
            {
                scales = new Vector3[2];
                scales[0] = t.localScale;
                scales[1] = targetScale;
                timeRatio = 1f;
            }
            for (int i = 0; i < scales.Length - 1; i++)
            {
                float ratio = 1 / timeRatio;
                float rate = ratio / time;
                float index = 0;
                Vector3 startScale = scales[i];
                while (index < 1)
                {
                    if (!isScalePause)
                    {
                        t.localScale = Vector3.Lerp(startScale, scales[i + 1], index);
                        index += Time.deltaTime * rate;
                    }
                    yield return 0;
                }
            }
            t.localScale = scales[scales.Length - 1];
            // A looped restart reads t.localScale again, which the snap has just set back to the
            // starting scale, so every lap repeats the same round trip.
            if (isLoop)
                scaleInst = StartCoroutine(Scaling_Coroutine(targetScale, time, isLoop));
        }

        public void PauseScaling()
        {
            isScalePause = true;
        }

        public void ResumeScaling()
        {
            isScalePause = false;
        }

        /// <summary>
        /// With isStartScale true, the scale returns to what it was when Scaling was last called;
        /// otherwise it stays wherever the tween stopped.
        /// </summary>
        public void StopScaling(bool isStartScale)
        {
            if (isStartScale)
            {
                if (scaleInst != null)
                    StopCoroutine(scaleInst);
                t.localScale = startScl;
            }
            else
            {
                if (scaleInst != null)
                    StopCoroutine(scaleInst);
            }
        }

        void OnDestroy()
        {
            TransformExtensionMethods.DestroyObj(this);
        }         
    }
}
