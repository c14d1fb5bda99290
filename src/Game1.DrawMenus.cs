using System;
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Fittest
{
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		protected void drawMenu(int curMenu, int curItem)
		{
			// Background and shield are dimmed on every menu except 0, 5 and 6, so text on the
			// other screens reads against a darker backdrop.
			mSpriteBatch.Draw(this.mMenuBackground, new Rectangle(0, 0, 1280, 720), ((curMenu == 0 || curMenu == 5 ? false : curMenu != 6) ? new Color(100, 100, 100) : Color.White));
			mSpriteBatch.Draw(this.mEscudo, new Rectangle(640 - this.mEscudo.Width / 2, 360 - this.mEscudo.Height / 2, this.mEscudo.Width, this.mEscudo.Height), ((curMenu == 0 || curMenu == 5 ? false : curMenu != 6) ? new Color(20, 20, 20) : Color.White));
			mSpriteBatch.Draw(this.mLineaMenu, new Rectangle(0, 720 - this.mLineaMenu.Height - 54, this.mLineaMenu.Width, this.mLineaMenu.Height), Color.White);
			mSpriteBatch.Draw(this.mLineaAbjo, new Rectangle(this.lineDisplacement2, 720 - this.mLineaAbjo.Height - 54, this.mLineaAbjo.Width, this.mLineaAbjo.Height), new Color((byte)255, (byte)255, (byte)255, (byte)250));
			// A second copy drawn 1280 px to the right fills the gap that the first copy leaves as
			// it slides.
			mSpriteBatch.Draw(this.mLineaAbjo, new Rectangle(this.lineDisplacement2 + 1280, 720 - this.mLineaAbjo.Height - 54, this.mLineaAbjo.Width, this.mLineaAbjo.Height), new Color((byte)255, (byte)255, (byte)255, (byte)250));
			mSpriteBatch.Draw(this.mLineaAbjo, new Rectangle(this.lineDisplacement2 + 1280, 720 - this.mLineaAbjo.Height - 54, this.mLineaAbjo.Width / 2, this.mLineaAbjo.Height), new Color((byte)255, (byte)255, (byte)255, (byte)200));
			mSpriteBatch.Draw(this.mLineaArriba, new Rectangle(this.lineDisplacement, 0, this.mLineaArriba.Width, this.mLineaArriba.Height + 54), Color.White);
			mSpriteBatch.Draw(this.mCirculo, new Vector2(1231f, 713f), new Rectangle?(new Rectangle(0, 0, this.mCirculo.Width, this.mCirculo.Height)), Color.White, this.circRot, new Vector2((float)(this.mCirculo.Width / 2), (float)(this.mCirculo.Height / 2)), 1f, SpriteEffects.None, 0f);
			// circRot grows without bound. Only its value modulo 2π affects the drawing.
			this.circRot += 0.01f;
			// The top strip moves 20 px per frame. From -1280 it reaches exactly 0 and is reset on
			// the following step, so it loops once every 65 frames.
			this.lineDisplacement = this.lineDisplacement + 20;
			if (this.lineDisplacement > 0)
			{
				this.lineDisplacement = -1280;
			}
			// The bottom strip scrolls more slowly at 3 px per frame. Because 1280 is not a
			// multiple of 3, the reset happens at 2 rather than 0.
			this.lineDisplacement2 = this.lineDisplacement2 + 3;
			if (this.lineDisplacement2 > 0)
			{
				this.lineDisplacement2 = -1280;
			}
			// Eases toward the target angle by a tenth of the remaining gap each frame. A gap of
			// 1.0 rad becomes 0.9, then 0.81, so it approaches the target but never lands on it
			// exactly.
			this.menuRotation = this.menuRotation + (this.angleToRotateTo - this.menuRotation) / 10f;
			switch (curMenu)
			{
				case 0:
				{
					for (int i = 0; i < MENU.ITEMCOUNT[0]; i++)
					{
						// Since cos(θ - π/2) equals sin θ, brightness tracks the item's vertical
						// position on the ellipse. The item at the front (y = 590) gets 250 and
						// the one at the back gets 0. The value always stays within 0..250, so the
						// byte cast cannot wrap.
						byte num3 = (byte)(125 * Math.Cos((double)(this.menuRotation - 1.57079637f + (float)i * (6.28318548f / (float)MENU.ITEMCOUNT[0]))) + 125);
						// Trial mode swaps in the demo item list. It is indexed with the same
						// ITEMCOUNT[0], so both arrays need at least that many entries.
						if (!Guide.IsTrialMode)
						{
							// Items sit on an ellipse 400 wide and 50 tall centred at (640, 540),
							// spaced 2π/ITEMCOUNT apart and offset by the shared rotation.
							this.drawString(MENU.MAINMENUITEM[i], (int)(400 * Math.Cos((double)(this.menuRotation + (float)i * (6.28318548f / (float)MENU.ITEMCOUNT[0])))) + 640, (int)(50 * Math.Sin((double)(this.menuRotation + (float)i * (6.28318548f / (float)MENU.ITEMCOUNT[0])))) + 540, 0, new Color(num3, num3, num3, num3));
						}
						else
						{
							this.drawString(MENU.DEMOMAINMENUITEM[i], (int)(400 * Math.Cos((double)(this.menuRotation + (float)i * (6.28318548f / (float)MENU.ITEMCOUNT[0])))) + 640, (int)(50 * Math.Sin((double)(this.menuRotation + (float)i * (6.28318548f / (float)MENU.ITEMCOUNT[0])))) + 540, 0, new Color(num3, num3, num3, num3));
						}
					}
					break;
				}
				case 1:
				{
					for (int k = 0; k < MENU.ITEMCOUNT[1]; k++)
					{
						object[] strArrays = new object[] { MENU.HELPMENUITEM[k], " - ", this.ButtonNames[this.Buttons[k]] };
						// Rows are spread over 666 px. The multiply comes before the integer
						// divide, so with 6 items the rows fall at 54 + k*111. The binding shown
						// is the name of the button at Buttons[k], so Buttons needs ITEMCOUNT[1]
						// entries.
						this.drawString(string.Concat(strArrays), 640, 54 + k * 666 / MENU.ITEMCOUNT[1], 0, (k == curItem ? Color.Yellow : Color.White));
					}
					this.drawString("Press back to return to main menu", 640, 666, 0);
					break;
				}
				case 2:
				{
					for (int j = 0; j < MENU.ITEMCOUNT[2]; j++)
					{
						this.drawString(MENU.HIGHSCOREMENUITEM[j], 640, 600 + j * 120 / MENU.ITEMCOUNT[2], 0);
					}
					break;
				}
				case 3:
				{
					this.creditYpos = this.creditYpos - 3;
					// The list restarts from the bottom edge once it has scrolled up by its own
					// height of 50 px per line, i.e. once the last line has left the top.
					if (this.creditYpos < -50 * MENU.ITEMCOUNT[3])
					{
						this.creditYpos = 720;
					}
					for (int l = 0; l < MENU.ITEMCOUNT[3]; l++)
					{
						this.drawString(MENU.CREDITMENUITEM[l], 640, this.creditYpos + l * 50, 0, Color.WhiteSmoke);
					}
					break;
				}
				case 4:
				{
					this.drawString("Do you want to quit?", 640, 360, 0);
					for (int m = 0; m < MENU.ITEMCOUNT[4]; m++)
					{
						// Options are laid out in half-screen columns, so the first two land at x
						// = 320 and x = 960. A third would fall off screen.
						this.drawString(MENU.QUITMENUITEM[m], 320 + m * 1280 / 2, 600, 0, (m == curItem ? Color.White : Color.Gray));
					}
					break;
				}
				case 5:
				{
					for (int i1 = 0; i1 < MENU.ITEMCOUNT[5]; i1++)
					{
						// Same carousel as the main menu but with a 200 px horizontal radius,
						// giving a tighter ring for these shorter lists.
						byte num12 = (byte)(125 * Math.Cos((double)(this.menuRotation - 1.57079637f + (float)i1 * (6.28318548f / (float)MENU.ITEMCOUNT[5]))) + 125);
						this.drawString(MENU.PLAYMENUITEM[i1], (int)(200 * Math.Cos((double)(this.menuRotation + (float)i1 * (6.28318548f / (float)MENU.ITEMCOUNT[5])))) + 640, (int)(50 * Math.Sin((double)(this.menuRotation + (float)i1 * (6.28318548f / (float)MENU.ITEMCOUNT[5])))) + 540, 0, new Color(num12, num12, num12, num12));
					}
					break;
				}
				case 6:
				{
					for (int i2 = 0; i2 < MENU.ITEMCOUNT[6]; i2++)
					{
						byte num13 = (byte)(125 * Math.Cos((double)(this.menuRotation - 1.57079637f + (float)i2 * (6.28318548f / (float)MENU.ITEMCOUNT[6]))) + 125);
						this.drawString(MENU.ONLINEMENUITEM[i2], (int)(200 * Math.Cos((double)(this.menuRotation + (float)i2 * (6.28318548f / (float)MENU.ITEMCOUNT[6])))) + 640, (int)(50 * Math.Sin((double)(this.menuRotation + (float)i2 * (6.28318548f / (float)MENU.ITEMCOUNT[6])))) + 540, 0, new Color(num13, num13, num13, num13));
					}
					break;
				}
				case 7:
				{
					this.drawString("SELECT NUMBER OF PLAYERS", 640, 360, 0);
					for (int i3 = 0; i3 < MENU.ITEMCOUNT[7]; i3++)
					{
						byte num14 = (byte)(125 * Math.Cos((double)(this.menuRotation - 1.57079637f + (float)i3 * (6.28318548f / (float)MENU.ITEMCOUNT[7]))) + 125);
						this.drawString(MENU.MULTIPLAYERCOUNTMENU[i3], (int)(200 * Math.Cos((double)(this.menuRotation + (float)i3 * (6.28318548f / (float)MENU.ITEMCOUNT[7])))) + 640, (int)(50 * Math.Sin((double)(this.menuRotation + (float)i3 * (6.28318548f / (float)MENU.ITEMCOUNT[7])))) + 540, 0, new Color(num14, num14, num14, num14));
					}
					break;
				}
			}
		}

		protected void drawIGM()
		{
			// The pause screen always uses the dimmed background, matching the dimmed submenus.
			mSpriteBatch.Draw(this.mMenuBackground, new Rectangle(0, 0, 1280, 720), new Color(100, 100, 100));
			mSpriteBatch.Draw(this.mEscudo, new Rectangle(640 - this.mEscudo.Width / 2, 360 - this.mEscudo.Height / 2, this.mEscudo.Width, this.mEscudo.Height), new Color(20, 20, 20));
			this.drawString("PAUSED", 640, 100, 0);
			this.drawString("Press START to RETURN to GAME", 640, 300, 0);
			this.drawString("Press BACK to QUIT to MAIN MENU", 640, 400, 0);
			this.drawString("All PROGRESS will be LOST", 640, 450, 0);
		}

		protected void drawCongrat()
		{
			mSpriteBatch.Draw(Game1.mCongrat, new Rectangle(20, 20, Game1.mCongrat.Width, Game1.mCongrat.Height), Color.Gray);
			this.drawString("CONGRATULATIONS", 640, 100, 0);
			this.drawString(string.Concat("YOU HAVE COMPLETED THE ", Game1.playerCount, " PLAYER GAME"), 640, 200, 0);
			this.drawString("PLAY WITH A DIFFERENT  NUMBER OF PLAYERS", 640, 350, 0);
			this.drawString("TO UNLOCK OTHER BOSSES AND SKINS", 640, 395, 0);
			this.drawString("OR PRESS START TO CONTINUE", 640, 450, 0);
			this.drawString("PLAYING IN ENDLESS MODE", 640, 495, 0);
		}

		protected void drawConfirm()
		{
			mSpriteBatch.Draw(this.mEscudo, new Rectangle(640 - this.mEscudo.Width / 2, 360 - this.mEscudo.Height / 2, this.mEscudo.Width, this.mEscudo.Height), new Color(20, 20, 20));
			this.drawString("THIS WILL END YOUR CURRENT GAME", 640, 100, 0);
			this.drawString("ARE YOU SURE?", 640, 200, 0);
			this.drawString("A- QUIT TO MENU", 640, 450, 0);
			this.drawString("B - RETURN TO GAME", 640, 495, 0);
		}

		protected void drawGallery()
		{
			mSpriteBatch.Draw(this.mMenuBackground, new Rectangle(0, 0, 1280, 720), new Color(100, 100, 100));
			mSpriteBatch.Draw(this.mEscudo, new Rectangle(640 - this.mEscudo.Width / 2, 360 - this.mEscudo.Height / 2, this.mEscudo.Width, this.mEscudo.Height), new Color(20, 20, 20));
			int num = 80;
			int num1 = 150;
			// Six rows share the space between the top margin (80) and bottom margin (150) of 612
			// px. (612 - 80 - 150) / 6 is integer-divided to 63 before the float conversion.
			float num2 = (float)((612 - num - num1) / 6);
			// Horizontal distance between the two gallery columns, so column 1 starts at x = 640.
			float single = 544f;
			this.drawString("GALLERY", 106, 64, 1);
			// Every sprite sheet and animation is indexed by currentSkin, so each of these arrays
			// must have an entry for every skin reachable through the skin toggle. Frame 0 of each
			// animation is used as a still image.
			mSpriteBatch.Draw(this.mCircle[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 0f * num2), new Rectangle?(Game1.aCircle[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mEnemy[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 0f * num2), new Rectangle?(Game1.aEnemy[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mHex[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 1f * num2), new Rectangle?(Game1.aHex[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mShooters[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 1f * num2), new Rectangle?(Game1.aShooters[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mFeederFeeding[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 2f * num2), new Rectangle?(Game1.aFeederFeeding[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mStikers[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 2f * num2), new Rectangle?(Game1.aStikers[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mBouncer[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 3f * num2), new Rectangle?(Game1.aBouncer[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mRod[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 3f * num2), new Rectangle?(Game1.aRod[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mSquid[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 4f * num2), new Rectangle?(Game1.aSquid[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mAbsorber[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 4f * num2), new Rectangle?(Game1.aAbsorber[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mLeech[Game1.currentSkin], new Vector2(96f + 0f * single, (float)(num + 54) + 5f * num2), new Rectangle?(Game1.aLeech[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			mSpriteBatch.Draw(this.mSpinner[Game1.currentSkin], new Vector2(96f + 1f * single, (float)(num + 54) + 5f * num2), new Rectangle?(Game1.aSpinner[Game1.currentSkin].getCurrentModuleRect(0)), Color.White);
			// Labels start 100 px to the right of each sprite's left edge with anchor 1, which
			// falls into the left-aligned default of drawString.
			this.drawString("FLOATER", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 0f * num2), 1);
			this.drawString("SEEKER", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 0f * num2), 1);
			this.drawString("SHRINKER", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 1f * num2), 1);
			this.drawString("SHOOTER", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 1f * num2), 1);
			this.drawString("FEEDER", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 2f * num2), 1);
			this.drawString("STICKER", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 2f * num2), 1);
			this.drawString("BOUNCER", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 3f * num2), 1);
			this.drawString("LIGHTNING ROD", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 3f * num2), 1);
			this.drawString("SQUIDDY", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 4f * num2), 1);
			this.drawString("ABSORBER", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 4f * num2), 1);
			this.drawString("LEECH", (int)(96f + 0f * single + 100f), (int)((float)(num + 54) + 5f * num2), 1);
			this.drawString("SPINNER", (int)(96f + 1f * single + 100f), (int)((float)(num + 54) + 5f * num2), 1);
			this.drawString("TRIGGER - CHANGE SKIN", 640, 576, 0);
			this.drawString("B - RETURN TO MAIN MENU", 640, 631, 0);
		}

		protected void drawLogos()
		{
			this.graphics.GraphicsDevice.Clear(Color.White);
			// The logo's alpha comes from mAlphaValue, which is supplied elsewhere, so the fade is
			// driven outside this method.
			mSpriteBatch.Draw(this.logo, new Vector2((float)(640 - this.logo.Width / 2), (float)(360 - this.logo.Height / 2)), new Color(255, 255, 255, (int)this.mAlphaValue));
			// This blocks the game thread for 100 ms on every splash frame, which holds the splash
			// at roughly 10 frames per second or less.
			Thread.Sleep(100);
		}

		/// <summary>
		/// Draws bitmap-font text. Anchor 0 centres the text on xPos, 2 right-aligns it, and any
		/// other value left-aligns it. The text is always centred vertically on yPos. A null string
		/// draws nothing.
		/// </summary>
		public void drawString(string text, int xPos, int yPos, int anchor)
		{
			if (text == null)
			{
				return;
			}
			switch (anchor)
			{
				case 0:
				{
					xPos = xPos - fontMap.getStringWidth(text) / 2;
					break;
				}
				case 2:
				{
					xPos = xPos - fontMap.getStringWidth(text);
					break;
				}
			}
			yPos = yPos - fontMap.getStringHeight(text) / 2;
			for (int i = 0; i < text.Length; i++)
			{
				// Glyphs are advanced by their own box width, so the string width can vary by
				// character. This matches getStringWidth only if that method sums the same boxes.
				mSpriteBatch.Draw(this.mTextFont, new Vector2((float)xPos, (float)yPos), new Rectangle?(fontMap.getLetterBox(text[i])), Color.AliceBlue);
				xPos = xPos + fontMap.getLetterBox(text[i]).Width;
			}
		}

		/// <summary>
		/// Same as the overload above, but uses the caller's tint instead of AliceBlue.
		/// </summary>
		public void drawString(string text, int xPos, int yPos, int anchor, Color col)
		{
			if (text == null)
			{
				return;
			}
			switch (anchor)
			{
				case 0:
				{
					xPos = xPos - fontMap.getStringWidth(text) / 2;
					break;
				}
				case 2:
				{
					xPos = xPos - fontMap.getStringWidth(text);
					break;
				}
			}
			yPos = yPos - fontMap.getStringHeight(text) / 2;
			for (int i = 0; i < text.Length; i++)
			{
				mSpriteBatch.Draw(this.mTextFont, new Vector2((float)xPos, (float)yPos), new Rectangle?(fontMap.getLetterBox(text[i])), col);
				xPos = xPos + fontMap.getLetterBox(text[i]).Width;
			}
		}

		private void missileLaunch(Player player, Vector2 direction)
		{
			int num = -1;
			foreach (Enemy enemy in Game1.enemies)
			{
				if (Math.Abs(enemy.getPositionX() - player.getPositionX()) < 200f && Math.Abs(enemy.getPositionY() - player.getPositionY()) < 200f)
				{
					num = Game1.enemies.IndexOf(enemy);
				}
				if (num == -1)
				{
					continue;
				}
				Game1.enemies[num].setPositionX(0f);
			}
		}
	}
}
