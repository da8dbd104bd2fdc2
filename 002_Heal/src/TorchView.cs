/*
 * Draws the torch-time bar and rows of junk item icons in a lower-left panel that slides in from
 * the left. Update compares each junk type's count with the previous frame's. When a count grows,
 * it remembers how many were added for one second, so UpdateSprite draws those newest icons
 * larger.
 */
using System.Collections.Generic;
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class TorchView {

		const float PosOffsetXMax = 300;
		
		World worldRef;
		bool showing = false;
		float posOffset = 0;
		
		/// <summary>
		/// Per junk type, these hold the count seen last frame, how many were just added and the
		/// seconds left to highlight them. The constructor adds every enum value to each
		/// dictionary, so Update's indexers find every type.
		/// </summary>
		Dictionary<JunkType,int> lastCount = new Dictionary<JunkType,int>();
		Dictionary<JunkType,int> added = new Dictionary<JunkType,int>();
		Dictionary<JunkType,float> addedTime = new Dictionary<JunkType,float>();
		
		
		public TorchView(World newWorldRef){
			worldRef = newWorldRef;
			posOffset = PosOffsetXMax;
			foreach (JunkType type in Enum.GetValues(typeof(JunkType)) ) {
				lastCount.Add(type, 0);
			}
			foreach (JunkType type in Enum.GetValues(typeof(JunkType)) ) {
				added.Add(type, 0);
			}
			foreach (JunkType type in Enum.GetValues(typeof(JunkType)) ) {
				addedTime.Add(type, 0);
			}
		}
		
		public void SetShow(bool src){
			showing = src;
		}
		
		public void Update(float dT){
			
			if(showing){
				posOffset = Math.Max( 0, posOffset - PosOffsetXMax*dT );
			}else{
				posOffset = Math.Min( PosOffsetXMax, posOffset + PosOffsetXMax*dT );
			}
			
			foreach (JunkType type in Enum.GetValues(typeof(JunkType)) ) {
				addedTime[type] = Math.Max( 0, addedTime[type] - dT);
				// A drop in count only updates lastCount. Only an increase starts a new highlight,
				// replacing any that is still running.
				if( addedTime[type] <= 0 ) added[type] = 0;
				if(worldRef.JunkCount[type] > lastCount[type]){
					added[type] = worldRef.JunkCount[type] - lastCount[type];
					addedTime[type] = 1;
				}
				lastCount[type] = worldRef.JunkCount[type];
			}
		}
		
		
		public void UpdateSprite(Spriter spriterRef, Writer writerRef){
			
			float originX = GetScreenPosX();
			float originY = GetScreenPosY();
			float posX = 0;
			float posY = 0;
			
			//松明
			{
				// TorchTime on a 0 to 100 scale fills a 100-pixel bar, and the bar turns red when
				// one torch remains.
				float ratio = (float)worldRef.TorchTime / 100;
				float width  = 100*ratio;
				
				float colR =1;
				float colG =0.7f;
				float colB =0.3f;
				if (worldRef.TorchCount==1){
					colR =1.2f;
					colG =0.3f;
					colB =0.1f;
				}
				
				spriterRef.AddQuad(originX-0,originY-10,0.5f, originX+width,originY-10,0.5f, originX+width,originY-10+8,0.5f, originX-0,originY-10+8,0.5f, 280,290, 280,290, 280,290, 280,290, colR,colG,colB,0.5f, colR,colG,colB,1, colR,colG,colB,0.5f, colR,colG,colB,0.3f );
				spriterRef.AddQuad(originX+width,originY-10,0.5f, originX+100,originY-10,0.5f, originX+100,originY-10+8,0.5f, originX+width,originY-10+8,0.5f, 100,600, 100,600, 100,600, 100,600, 0,0,0,0.5f, 0,0,0,1, 0,0,0,0.5f, 0,0,0,0.3f );
				
			}
			
			//アイテム
			int count = 0;
			foreach (JunkType type in Enum.GetValues(typeof(JunkType)) ) {
				
				int zoomCount = 0;
				if( addedTime[type] > 0 ) zoomCount = added[type]; 
				
				for(int i=0; i<worldRef.JunkCount[type]; i++ ){
					float size = 28;
					// Only the last zoomCount icons of a row are enlarged. With 5 held and 2 just
					// added, the icons at indexes 3 and 4 grow from 28 to 34.
					if( worldRef.JunkCount[type] - i <= zoomCount ) size = 34;
					
					// Subtracting half the size from 14 keeps enlarged icons centered, shifting a
					// 34-pixel icon 3 pixels up and left.
					posX = 20 - posOffset + i*30 + (14-size*0.5f);
					posY = 180 + count*30 + (14-size*0.5f);
					float subX = Junk.GetIconMapU(type);
					float subY = Junk.GetIconMapV(type);
					spriterRef.AddRect(posX,posY, 0.5f, size,size, subX,subY, 56,56);
				}
				count++;
			}
		}
		
		public float GetScreenPosX(){
			return 50-posOffset;
		}

		public float GetScreenPosY(){
			return 450-10;
		}

	}
}
