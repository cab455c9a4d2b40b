/*
 * Adds Transform extension methods that pass each move, scale and rotate request to a
 * TransformExtension component kept for that transform. The static list holds at most one
 * component per transform, found by linear search. The first request for a transform creates a new
 * GameObject carrying the component and adds it to the list. Move and rotate calls return the
 * component's action object from getPathAction or getRotationAction. Stop, pause and resume calls
 * do nothing for a transform that has no entry. Entries leave the list only through DestroyObj,
 * which points at RemoveElement.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BRARORIA.BhagBhura1_0_1
{
		public static class TransformExtensionMethods {

				/// <summary>
				/// Holds one entry per Transform because every creating method checks
				/// GetTransformIndex before calling CreateNewTransform.
				/// </summary>
				static List<TransformExtension> transformExtensionList=new List<TransformExtension>();

				public delegate void ObjectOparation(TransformExtension t);
				/// <summary>
				/// Public delegate set to RemoveElement, so code holding a TransformExtension can
				/// unregister it without reaching the private list; assigning another method here
				/// changes what that call does.
				/// </summary>
				public static  ObjectOparation  DestroyObj=RemoveElement;

				/// <summary>
				/// Makes sure a component exists, then looks the index up again because
				/// CreateNewTransform appends to the list; with two entries already present, the
				/// new one ends up at index 2.
				/// </summary>
				public static TransformExtension.PathAction MoveInPath(this Transform t, Vector3[] wayPoint, float delay, float time,bool isLoop,bool isLookAtTarget){

						if (GetTransformIndex (t) == -1) {
								CreateNewTransform (t);
						} 
					
						int transformIndex = GetTransformIndex (t);
					
						transformExtensionList [transformIndex].Path (wayPoint, delay, time, isLoop,isLookAtTarget);
					
						return transformExtensionList [transformIndex].getPathAction ();
				}
		
				/// <summary>
				/// Works like the Vector3 overload but hands the waypoint transforms to
				/// PathTransform.
				/// </summary>
				public static TransformExtension.PathAction MoveInPath(this Transform t, Transform[] wayPoint, float delay, float time,bool isLoop,bool isLookAtTarget){
			
						if (GetTransformIndex (t) == -1) {
								CreateNewTransform (t);
						} 
			
						int transformIndex = GetTransformIndex (t);
			
						transformExtensionList [transformIndex].PathTransform (wayPoint, delay, time, isLoop,isLookAtTarget);
			
						return transformExtensionList [transformIndex].getPathAction ();
				}

				/// <summary>
				/// isActionParform is passed through to the component's StopMove; a transform with
				/// no entry is ignored.
				/// </summary>
				public static void StopMove(this Transform t,bool isActionParform){
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].StopMove (isActionParform);
						} 
				}

				/// <summary>
				/// Behaves like StopMove(t, false).
				/// </summary>
				public static void StopMove(this Transform t){
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].StopMove (false);
						} 
				}

				public static TransformExtension.PathAction  MoveInTime(this Transform t,Vector3 targetPostion,float time)
				{
						if (GetTransformIndex (t) == -1) {
								CreateNewTransform (t);
						} 

						int transformIndex = GetTransformIndex (t);
						transformExtensionList [transformIndex].MoveInTime (targetPostion, time);	
						return transformExtensionList [transformIndex].getPathAction ();
				}

		public static TransformExtension.PathAction  MoveInTime(this Transform t,Transform  target,float time)
		{
			if (GetTransformIndex (t) == -1) {
				CreateNewTransform (t);
			} 

			int transformIndex = GetTransformIndex (t);
			transformExtensionList [transformIndex].MoveInTimeWithTransform (target, time);	
			return transformExtensionList [transformIndex].getPathAction ();
		}

		public static TransformExtension.PathAction  MoveInLoop(this Transform t,Vector3 targetPostion,float time)
		{
			if (GetTransformIndex (t) == -1) {
				CreateNewTransform (t);
			} 
			
			int transformIndex = GetTransformIndex (t);
			transformExtensionList [transformIndex].MoveInLoop (targetPostion, time);	
			return transformExtensionList [transformIndex].getPathAction ();
		}

		public static TransformExtension.PathAction  MoveInLoop(this Transform t,Transform  target,float time)
		{
			if (GetTransformIndex (t) == -1) {
				CreateNewTransform (t);
			} 
			
			int transformIndex = GetTransformIndex (t);
			transformExtensionList [transformIndex].MoveInLoopTransform (target, time);	
			return transformExtensionList [transformIndex].getPathAction ();
		}

				/// <summary>
				/// Unlike the move methods, this returns no action object, so a caller cannot chain
				/// a callback onto it.
				/// </summary>
				public static void  Scaling(this Transform t,Vector3 targetScale,float time,bool isLoop)
				{
						if (GetTransformIndex (t) == -1) {
								CreateNewTransform (t);
						} 

						int transformIndex = GetTransformIndex (t);

						transformExtensionList [transformIndex].Scaling (targetScale, time,isLoop);	

				}

		public static void  Scaling(this Transform t,Transform  target,float time,bool isLoop)
		{
			if (GetTransformIndex (t) == -1) {
				CreateNewTransform (t);
			} 
			
			int transformIndex = GetTransformIndex (t);
			// Only the target's localScale at the moment of the call is used; later changes to
			// target do not affect the scaling.
			Vector3 targetScale = target.localScale;
			transformExtensionList [transformIndex].Scaling (targetScale, time,isLoop);	
			
		}

				public static void PauseScaling(this Transform t)
				{
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].PauseScaling ();
						} 
				}

				public static void ResumeScaling(this Transform t)
				{
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].ResumeScaling ();
						} 
				}

				public static void StopScaling(this Transform t,bool isStartScale)
				{
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].StopScaling (isStartScale);
						} 
				}

				public static TransformExtension.RotationAction  RotatioInTime(this Transform t,Vector3 targetRotation,float time)
				{
						if (GetTransformIndex (t) == -1) {
								CreateNewTransform (t);
						} 

						int transformIndex = GetTransformIndex (t);
						transformExtensionList [transformIndex].RotationInTime (targetRotation, time);	
						return transformExtensionList [transformIndex].getRotationAction ();
				}

				public static void StopRotation(this Transform t,bool isActionPerform)
				{
						int transformIndex = GetTransformIndex (t);
						if (transformIndex != -1) {
								transformExtensionList [transformIndex].StopRotation (isActionPerform);
						}

				}


				/// <summary>
				/// Each call creates a new GameObject named "bhagBhura" with its own component
				/// bound to t; the caller must add it to the list or it is never found again.
				/// </summary>
				private static TransformExtension GetTransformExtension(Transform t){
					
						GameObject tempObject = new GameObject ("bhagBhura");
						TransformExtension temp = tempObject.AddComponent<TransformExtension> ();
					
						temp.setTransform (t);
						return temp;
				}

				/// <summary>
				/// Returns the first matching index, or -1 when t has no entry; lookup time grows
				/// with the number of registered transforms.
				/// </summary>
				private static int GetTransformIndex(Transform t){
			
						for (int i = 0; i < transformExtensionList.Count; i++) {
								if (transformExtensionList [i].t == t) {
										return  i;
								}
						}
						return -1;
				}

				private static void CreateNewTransform(Transform t){
			
						transformExtensionList.Add (GetTransformExtension (t));
				}

				/// <summary>
				/// List.Remove drops only the first matching entry and leaves the list unchanged
				/// when t is absent.
				/// </summary>
				private static void RemoveElement(TransformExtension t){
						transformExtensionList.Remove (t);
				}
		}
}
