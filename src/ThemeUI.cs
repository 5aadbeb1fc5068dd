/*
 * Holds references, set in the inspector, to a screen's labels, buttons, money displays, frame
 * texture and auto-roll effect object. The class has no methods of its own, so other code reads
 * these fields and drives the widgets through them.
 */
using UnityEngine;

public class ThemeUI : MonoBehaviour
{

   
		
		/// uiLabel
		public 	UILabel							lblRollTitle;
		public 	UILabel							labMaxSpin;
		public 	UILabel							labBetAgain;


		/// uiButton
		public 	UIButton						btnShop;
		public 	UIButton						btnAtuoRoll;
		public 	UILabel							lblBetting;
		public 	UILabel							lblLineNumber;
		public 	LabelMoney						lblTotalAmount;
		public 	LabelMoney						lblWinMoney;
		public 	UIButton						btnBettingAdd;
		public 	UIButton						btnBettingSub;
		public 	UIButton						btnLineAdd;
		public 	UIButton						btnLineSub;
		public  UIButton                        btnLadbrokes;
		public 	UIButton						btnBetAgain;
		public 	UIButton						btnMaxSpin;
		public  UILabel 						TitleBetting;
		public  UILabel 						TitleBetLine;
		public  UILabel 						TitleTotal;
		public  UILabel 						TitleWin;

		/// uiTexture
		public UITexture                        imgFrame;		
        public GameObject                       autoRollEffect;
}
