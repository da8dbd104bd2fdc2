/*
 * Keeps camera placement and projection settings, and derives from them on demand the view,
 * projection, combined and billboard matrices. Setters only store values and clear matValid. Every
 * getter calls updateCameraMatrix, which rebuilds all matrices at once and caches them until the
 * next change. Perspective cameras use aspect and field of view, while orthographic ones use left,
 * right, bottom and top. Both use near and far clip, and the fixed screen size maps projected
 * points to pixels.
 */
using System;

namespace Jalvetro
{
	public class Camera
	{
		public enum CameraType
		{
			Perspective,
			Ortho
		}

		public readonly CameraType CamType;

		private Vect3 pos = new Vect3();
		private Vect3 lookAt = new Vect3(0,0,1);
		private Vect3 up = new Vect3(0,1,0);

		private float aspect = 1;
		private float fovDeg = 60;

		private float left = -1;
		private float right = 1;
		private float bottom = -1;
		private float top = 1;
		private float nearClip = -1;
		private float farClip = 1;
		private Vect3 projectOffset = new Vect3();

		private float screenW;
		private float screenH;

		/// <summary>
		/// False after any setter changes an input, which makes the next getter rebuild every
		/// cached matrix.
		/// </summary>
		private bool matValid = false;
		private Mat4 viewMat = new Mat4();
		/// <summary>
		/// View matrix with the camera moved to the origin, so it keeps only the orientation.
		/// </summary>
		private Mat4 fixedViewMat = new Mat4();
		private Mat4 projectionMat = new Mat4();
		private Mat4 viewProjectionMat = new Mat4();
		private Mat4 billboardMat = new Mat4();
		private Quate billboardQuat = new Quate();
		private Mat4 billboardYMat = new Mat4();
		private Quate billboardYQuat = new Quate();

		/// <summary>
		/// The left, right, bottom and top values passed here are not read by perspective
		/// projection.
		/// </summary>
		public static Camera CreatePerspectiveCamera( float newAspect, float fovDeg, float newNear, float newFar, float newScreenW, float newScreenH )
		{
			return new Camera( CameraType.Perspective, newAspect, fovDeg, -1, 1, -1, 1, newNear, newFar, newScreenW, newScreenH );
		}
		public static Camera CreateOrthoCamera( float newLeft, float newRight, float newBottom, float newTop, float newNear, float newFar, float newScreenW, float newScreenH )
		{
			// Aspect and field of view are not read for an orthographic camera, and the projection
			// offset is not applied to it.
			return new Camera( CameraType.Ortho, 1, 60, newLeft, newRight, newBottom, newTop, newNear, newFar, newScreenW, newScreenH );
		}
		protected Camera( CameraType newCamType, float newAspect, float fovDeg, float newLeft, float newRight, float newBottom, float newTop, float newNear, float newFar, float newScreenW, float newScreenH )
		{
			CamType = newCamType;
			aspect = newAspect;
			this.fovDeg = fovDeg;
			left = newLeft;
			right = newRight;
			bottom = newBottom;
			top = newTop;
			nearClip = newNear;
			farClip = newFar;
			screenW = newScreenW;
			screenH = newScreenH;
		}

		public void SetPosLookAtUp( float posX, float posY, float posZ, float lookAtX, float lookAtY, float lookAtZ, float upX, float upY, float upZ )
		{
			// A position equal to the look-at point is ignored and keeps the previous setup, since
			// no view direction follows from it.
			if ( posX == lookAtX && posY == lookAtY && posZ == lookAtZ ) return;
			pos.X = posX; pos.Y = posY; pos.Z = posZ;
			lookAt.X = lookAtX; lookAt.Y = lookAtY; lookAt.Z = lookAtZ;
			up.X = upX; up.Y = upY; up.Z = upZ;
			matValid = false;
		}
		/// <summary>
		/// The offset is multiplied in after the perspective projection matrix, so it shifts
		/// projected coordinates rather than moving the camera.
		/// </summary>
		public void SetPorijectOffset( float x, float y, float z )
		{
			projectOffset.X = x;
			projectOffset.Y = y;
			projectOffset.Z = z;
			matValid = false;
		}

		//------------------------------------------------------------
		public void TransWorldPosToScreen( out float screenX, out float screenY, float posX, float posY, float posZ )
		{
			Vect3 v = GetViewProjectionMatrix().TransformProjection( new Vect3( posX, posY, posZ ) );
			// v is taken as normalized coordinates: X from -1..1 maps to 0..screenW and Y from
			// +1..-1 maps to 0..screenH, so screen Y grows downward; (0, 0) lands at the screen
			// centre.
			screenX = ( v.X + 1 ) * 0.5f * screenW;
			screenY = ( 1 - ( v.Y + 1 ) * 0.5f ) * screenH;
		}

		//-------------------------
		// 値の参照
		//-------------------------
		public Mat4 GetViewMatrix()
		{
			updateCameraMatrix();
			return viewMat;
		}
		public Mat4 GetProjectionMatrix()
		{
			updateCameraMatrix();
			return projectionMat;
		}
		public Mat4 GetViewProjectionMatrix()
		{
			updateCameraMatrix();
			return viewProjectionMat;
		}
		public Mat4 GetFixedViewMatrix()
		{
			updateCameraMatrix();
			return fixedViewMat;
		}
		public Mat4 GetBillboardMatrix()
		{
			updateCameraMatrix();
			return billboardMat;
		}
		public Quate GetBillboardQuat()
		{
			updateCameraMatrix();
			return billboardQuat;
		}
		public Mat4 GetBillboardYMatrix()
		{
			updateCameraMatrix();
			return billboardYMat;
		}
		public Quate GetBillboardYQuat()
		{
			updateCameraMatrix();
			return billboardYQuat;
		}

		// 描画に必要な変換行列を計算
		private void updateCameraMatrix()
		{
			if ( !matValid )
			{
				float fovRad;
				if ( CamType == CameraType.Perspective )
				{
					fovRad = (float)Math.PI * ( fovDeg / 180.0f );
					projectionMat = Mat4.Perspective( fovRad, aspect, nearClip, farClip );
					projectionMat = Mat4.Translation( projectOffset ) * projectionMat;
				} else {
					projectionMat = Mat4.Ortho( left, right, bottom, top, nearClip, farClip );
				}
				viewMat = Mat4.LookAt( pos, lookAt, up );
				fixedViewMat = Mat4.LookAt( Vect3.Zero, lookAt - pos, up );
				viewProjectionMat = projectionMat * viewMat;

				// Inverting a look-at from the origin toward (pos - lookAt) gives a rotation that
				// turns an object to face the camera; the quaternion comes from the same matrix.
				Mat4 m = Mat4.LookAt( new Vect3(0,0,0), (pos - lookAt ).Normalize(), up );
				m.M41 = 0;
				m.M42 = 0;
				m.M43 = 0;
				billboardMat = Mat4.Inverse( m );
				billboardQuat = Quate.FromMatrix4( billboardMat );

				// The height of the direction is dropped, so this billboard only turns about the
				// vertical axis.
				Vect3 ve = ( pos - lookAt ).Normalize();
				ve.Y = 0;
				m = Mat4.LookAt( new Vect3(0,0,0), ve, up );
				m.M41 = 0;
				m.M42 = 0;
				m.M43 = 0;
				billboardYMat = Mat4.Inverse( m );
				billboardYQuat = Quate.FromMatrix4( billboardYMat );

				matValid = true;
			}
		}
	}
}
