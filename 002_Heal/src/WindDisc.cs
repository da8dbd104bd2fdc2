/*
 * A spinning, half-transparent wind disc that homes in on a target point. It lives at most 4
 * seconds and disappears on arrival or when time runs out.
 */
using Jalvetro;

namespace Heal
{
	public class WindDisc : VFXAccelToPoint
	{
		// モデルのファイルパス
		public static string ModelFilePath
			= "Application/Data/Mesh/VFX/WindDisc.txt";
			
		// 最大持続時間
		private const float maxLifeTime = 4.0f;
		
		// constructer
		public WindDisc(In3D newParent, World newWorldRef,
		                float newX, float newY, float newZ,
		                float newTargtX, float newTargtY, float newTargtZ,
		                float newVeloX, float newVeloY, float newVeloZ)
			: base(newParent, newWorldRef,
			       newX, newY, newZ,
			       newTargtX, newTargtY, newTargtZ,
			       newVeloX, newVeloY, newVeloZ,
			       5.0f, 10.0f,// パラメータ
			       false)
		{
			// The model is looked up by its path from the shared stock.
			ModelRef = ModelStock.Models[ModelFilePath];
			
			LifeTime = maxLifeTime;

			Scale.X = 5.0f;
			Scale.Y = 5.0f;
			Scale.Z = 5.0f;

			Color.W = 0.5f;
		}
		
		// 更新
		public override void Update(float dT)
		{
			// 相対移動
			UpdateTrans(dT);

			// 生存時間が終わったら消える
			LifeTime -= dT;
			
			// 時間経過でアクセル
			accel = 10.0f + 20.0f * (4.0f - LifeTime);
			
			// 相対回転
			AddRotateZYXDeg(0.0f, 720.0f*dT, 0.0f);

			// The spin is 720 degrees per second about Y.
			if(LifeTime <= 0.0f || IsArrived()) RemoveMe = true;
		}
	}
}
