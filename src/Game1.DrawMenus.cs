/*
 * Draws the menu screens, the pause, confirm and congratulation overlays, the enemy gallery and
 * the logo splash, all through mSpriteBatch, so these calls must run between its Begin and End.
 * drawMenu also advances shared animation fields (circRot, lineDisplacement, lineDisplacement2,
 * menuRotation, creditYpos) on every call, so the animation speed depends on calling it once per
 * frame. All text goes through drawString, which anchors a string on a point and then lays out its
 * glyph rectangles from fontMap one after another. missileLaunch searches the enemies list for
 * ones near a player.
 */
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
			// The background is dimmed to grey 100 and the shield to grey 20 for every menu except
			// MAIN, PLAY and ONLINE, so that the text-heavy submenus stay readable over the art.
			mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), (curMenu != MENU.MAIN && curMenu != MENU.PLAY && curMenu != MENU.ONLINE ? new Color(100, 100, 100) : Color.White));
			mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), (curMenu != MENU.MAIN && curMenu != MENU.PLAY && curMenu != MENU.ONLINE ? new Color(20, 20, 20) : Color.White));
			mSpriteBatch.Draw(mLineaMenu, new Rectangle(0, SCREEN.SCR_H - mLineaMenu.Height - 54, mLineaMenu.Width, mLineaMenu.Height), Color.White);
			// The lower strip is drawn twice, 1280 pixels apart, so the screen stays covered while
			// lineDisplacement2 runs from -1280 up to 0.
			mSpriteBatch.Draw(mLineaAbjo, new Rectangle(lineDisplacement2, SCREEN.SCR_H - mLineaAbjo.Height - 54, mLineaAbjo.Width, mLineaAbjo.Height), new Color(255, 255, 255, 250));
			mSpriteBatch.Draw(mLineaAbjo, new Rectangle(lineDisplacement2 + 1280, SCREEN.SCR_H - mLineaAbjo.Height - 54, mLineaAbjo.Width, mLineaAbjo.Height), new Color(255, 255, 255, 250));
			mSpriteBatch.Draw(mLineaAbjo, new Rectangle(lineDisplacement2 + 1280, SCREEN.SCR_H - mLineaAbjo.Height - 54, mLineaAbjo.Width / 2, mLineaAbjo.Height), new Color(255, 255, 255, 200));
			mSpriteBatch.Draw(mLineaArriba, new Rectangle(lineDisplacement, 0, mLineaArriba.Width, mLineaArriba.Height + 54), Color.White);
			// The origin is set to the texture centre, so the circle spins in place at (1231,
			// 713); at 0.01 rad per call, a full turn takes about 628 calls.
			mSpriteBatch.Draw(mCirculo, new Vector2(1231f, 713f), new Rectangle(0, 0, mCirculo.Width, mCirculo.Height), Color.White, circRot, new Vector2(mCirculo.Width / 2, mCirculo.Height / 2), 1f, SpriteEffects.None, 0f);
			circRot += 0.01f;
			// The upper strip moves 20 pixels per call: from -1280 it reaches 0 after 64 calls,
			// and the next step gives 20, which is above 0, so it resets to -1280.
			lineDisplacement += 20;
			if (lineDisplacement > 0)
			{
				lineDisplacement = -1280;
			}
			lineDisplacement2 += 3;
			if (lineDisplacement2 > 0)
			{
				lineDisplacement2 = -1280;
			}
			// Eases menuRotation toward angleToRotateTo by a tenth of the remaining gap each call:
			// a gap of 1.0 shrinks to 0.9, then 0.81, and so on, so the carousel slows as it
			// arrives.
			menuRotation += (angleToRotateTo - menuRotation) / 10f;
			switch (curMenu)
			{
				case MENU.MAIN:
				{
					for (int i = 0; i < MENU.ITEMCOUNT[MENU.MAIN]; i++)
					{
						// Items sit evenly on an ellipse at angle menuRotation + i*2π/count. The
						// brightness is 125*sin(angle)+125, so it ranges from 0 to 250 and peaks
						// where the y offset 50*sin(angle) is largest, at the front of the ring.
						// Example with 4 items and rotation 0: item 1 at angle π/2 lands at (640,
						// 590) with brightness 250, and item 3 lands at (640, 490) with brightness
						// 0.
						byte brightness = (byte)(125 * Math.Cos(menuRotation - MathHelper.PiOver2 + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN])) + 125);
						// Trial mode only swaps the label list; the layout is the same.
						if (!Guide.IsTrialMode)
						{
							drawString(MENU.MAINMENUITEM[i], (int)(400 * Math.Cos(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]))) + 640, (int)(50 * Math.Sin(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]))) + 540, 0, new Color(brightness, brightness, brightness, brightness));
						}
						else
						{
							drawString(MENU.DEMOMAINMENUITEM[i], (int)(400 * Math.Cos(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]))) + 640, (int)(50 * Math.Sin(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.MAIN]))) + 540, 0, new Color(brightness, brightness, brightness, brightness));
						}
					}
					break;
				}
				case MENU.CONTROLS:
				{
					for (int k = 0; k < MENU.ITEMCOUNT[MENU.CONTROLS]; k++)
					{
						// Rows spread over 666 pixels from y 54, multiplying before the integer
						// division; ButtonNames[Buttons[k]] shows the name of the button bound to
						// entry k, and the selected row is yellow.
						drawString(MENU.HELPMENUITEM[k] + " - " + ButtonNames[Buttons[k]], 640, 54 + k * 666 / MENU.ITEMCOUNT[MENU.CONTROLS], 0, (k == curItem ? Color.Yellow : Color.White));
					}
					drawString("Press back to return to main menu", 640, 666, 0);
					break;
				}
				case MENU.HIGHSCORE:
				{
					for (int j = 0; j < MENU.ITEMCOUNT[MENU.HIGHSCORE]; j++)
					{
						// The high score lines share the 120 pixels below y 600.
						drawString(MENU.HIGHSCOREMENUITEM[j], 640, 600 + j * 120 / MENU.ITEMCOUNT[MENU.HIGHSCORE], 0);
					}
					break;
				}
				case MENU.CREDITS:
				{
					// The credits scroll up 3 pixels per call and restart from the bottom edge
					// once creditYpos drops below -50 per line; with 10 lines, that happens below
					// -500.
					creditYpos -= 3;
					if (creditYpos < -50 * MENU.ITEMCOUNT[MENU.CREDITS])
					{
						creditYpos = SCREEN.SCR_H;
					}
					for (int l = 0; l < MENU.ITEMCOUNT[MENU.CREDITS]; l++)
					{
						drawString(MENU.CREDITMENUITEM[l], 640, creditYpos + l * 50, 0, Color.WhiteSmoke);
					}
					break;
				}
				case MENU.QUIT:
				{
					drawString("Do you want to quit?", 640, 360, 0);
					for (int m = 0; m < MENU.ITEMCOUNT[MENU.QUIT]; m++)
					{
						// The second option is drawn SCR_W/2 to the right of the first; the
						// selected one is white and the others gray.
						drawString(MENU.QUITMENUITEM[m], 320 + m * SCREEN.SCR_W / 2, 600, 0, (m == curItem ? Color.White : Color.Gray));
					}
					break;
				}
				case MENU.PLAY:
				{
					for (int i = 0; i < MENU.ITEMCOUNT[MENU.PLAY]; i++)
					{
						byte brightness = (byte)(125 * Math.Cos(menuRotation - MathHelper.PiOver2 + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY])) + 125);
						// Uses the same ellipse and brightness scheme as the main menu, but with a
						// 200 pixel horizontal radius instead of 400.
						drawString(MENU.PLAYMENUITEM[i], (int)(200 * Math.Cos(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]))) + 640, (int)(50 * Math.Sin(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAY]))) + 540, 0, new Color(brightness, brightness, brightness, brightness));
					}
					break;
				}
				case MENU.ONLINE:
				{
					for (int i = 0; i < MENU.ITEMCOUNT[MENU.ONLINE]; i++)
					{
						byte brightness = (byte)(125 * Math.Cos(menuRotation - MathHelper.PiOver2 + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE])) + 125);
						drawString(MENU.ONLINEMENUITEM[i], (int)(200 * Math.Cos(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]))) + 640, (int)(50 * Math.Sin(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.ONLINE]))) + 540, 0, new Color(brightness, brightness, brightness, brightness));
					}
					break;
				}
				case MENU.PLAYERLIMIT:
				{
					drawString("SELECT NUMBER OF PLAYERS", 640, 360, 0);
					// The player-count choices use the same 200 pixel ellipse below the centred
					// title.
					for (int i = 0; i < MENU.ITEMCOUNT[MENU.PLAYERLIMIT]; i++)
					{
						byte brightness = (byte)(125 * Math.Cos(menuRotation - MathHelper.PiOver2 + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT])) + 125);
						drawString(MENU.MULTIPLAYERCOUNTMENU[i], (int)(200 * Math.Cos(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]))) + 640, (int)(50 * Math.Sin(menuRotation + i * (MathHelper.TwoPi / MENU.ITEMCOUNT[MENU.PLAYERLIMIT]))) + 540, 0, new Color(brightness, brightness, brightness, brightness));
					}
					break;
				}
			}
		}

		protected void drawIGM()
		{
			// Pause overlay with the same dimmed background and shield as the submenus.
			mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), new Color(100, 100, 100));
			mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));
			drawString("PAUSED", 640, 100, 0);
			drawString("Press START to RETURN to GAME", 640, 300, 0);
			drawString("Press BACK to QUIT to MAIN MENU", 640, 400, 0);
			drawString("All PROGRESS will be LOST", 640, 450, 0);
		}

		protected void drawCongrat()
		{
			mSpriteBatch.Draw(mCongrat, new Rectangle(20, 20, mCongrat.Width, mCongrat.Height), Color.Gray);
			drawString("CONGRATULATIONS", 640, 100, 0);
			// playerCount is written into the message as-is, so the text matches the game just
			// completed.
			drawString("YOU HAVE COMPLETED THE " + playerCount + " PLAYER GAME", 640, 200, 0);
			drawString("PLAY WITH A DIFFERENT  NUMBER OF PLAYERS", 640, 350, 0);
			drawString("TO UNLOCK OTHER BOSSES AND SKINS", 640, 395, 0);
			drawString("OR PRESS START TO CONTINUE", 640, 450, 0);
			drawString("PLAYING IN ENDLESS MODE", 640, 495, 0);
		}

		protected void drawConfirm()
		{
			// Draws no background, so the shield and text go over whatever is already in the batch
			// for this frame.
			mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));
			drawString("THIS WILL END YOUR CURRENT GAME", 640, 100, 0);
			drawString("ARE YOU SURE?", 640, 200, 0);
			drawString("A- QUIT TO MENU", 640, 450, 0);
			drawString("B - RETURN TO GAME", 640, 495, 0);
		}

		protected void drawGallery()
		{
			mSpriteBatch.Draw(mMenuBackground, new Rectangle(0, 0, SCREEN.SCR_W, SCREEN.SCR_H), new Color(100, 100, 100));
			mSpriteBatch.Draw(mEscudo, new Rectangle(640 - mEscudo.Width / 2, 360 - mEscudo.Height / 2, mEscudo.Width, mEscudo.Height), new Color(20, 20, 20));
			int topMargin = 80;
			int bottomMargin = 150;
			// The subtraction and division are integer arithmetic before the cast: (612-80-150)/6
			// = 382/6 = 63, so the rows are 63 pixels apart, starting at y 134.
			float rowHeight = (float)((612 - topMargin - bottomMargin) / 6);
			float columnSpacing = 544f;
			drawString("GALLERY", 106, 64, 1);
			// Two columns at x 96 and x 640 (96+544). Each sprite shows module rectangle 0 of its
			// animation for the current skin.
			mSpriteBatch.Draw(mCircle[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 0f * rowHeight), aCircle[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mEnemy[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 0f * rowHeight), aEnemy[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mHex[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 1f * rowHeight), aHex[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mShooters[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 1f * rowHeight), aShooters[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mFeederFeeding[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 2f * rowHeight), aFeederFeeding[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mStikers[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 2f * rowHeight), aStikers[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mBouncer[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 3f * rowHeight), aBouncer[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mRod[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 3f * rowHeight), aRod[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mSquid[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 4f * rowHeight), aSquid[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mAbsorber[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 4f * rowHeight), aAbsorber[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mLeech[currentSkin], new Vector2(96f + 0f * columnSpacing, topMargin + 54 + 5f * rowHeight), aLeech[currentSkin].getCurrentModuleRect(0), Color.White);
			mSpriteBatch.Draw(mSpinner[currentSkin], new Vector2(96f + 1f * columnSpacing, topMargin + 54 + 5f * rowHeight), aSpinner[currentSkin].getCurrentModuleRect(0), Color.White);
			// Labels use anchor 1, which drawString leaves unshifted, so each label's left edge
			// starts 100 pixels right of its sprite.
			drawString("FLOATER", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 0f * rowHeight), 1);
			drawString("SEEKER", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 0f * rowHeight), 1);
			drawString("SHRINKER", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 1f * rowHeight), 1);
			drawString("SHOOTER", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 1f * rowHeight), 1);
			drawString("FEEDER", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 2f * rowHeight), 1);
			drawString("STICKER", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 2f * rowHeight), 1);
			drawString("BOUNCER", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 3f * rowHeight), 1);
			drawString("LIGHTNING ROD", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 3f * rowHeight), 1);
			drawString("SQUIDDY", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 4f * rowHeight), 1);
			drawString("ABSORBER", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 4f * rowHeight), 1);
			drawString("LEECH", (int)(96f + 0f * columnSpacing + 100f), (int)(topMargin + 54 + 5f * rowHeight), 1);
			drawString("SPINNER", (int)(96f + 1f * columnSpacing + 100f), (int)(topMargin + 54 + 5f * rowHeight), 1);
			drawString("TRIGGER - CHANGE SKIN", 640, 576, 0);
			drawString("B - RETURN TO MAIN MENU", 640, 631, 0);
		}

		protected void drawLogos()
		{
			// Clears to white and fades the logo in or out through mAlphaValue.
			graphics.GraphicsDevice.Clear(Color.White);
			mSpriteBatch.Draw(logo, new Vector2(640 - logo.Width / 2, 360 - logo.Height / 2), new Color(255, 255, 255, (int)mAlphaValue));
			// Blocks the game thread for 100 ms on each call, so this screen redraws at most about
			// ten times per second.
			Thread.Sleep(100);
		}

		/// <summary>
		/// Anchor 0 centres the text on xPos and anchor 2 right-aligns it; any other value keeps
		/// xPos as the left edge. The text is always centred vertically on yPos, and null text
		/// draws nothing. Example: a 100 pixel wide string at xPos 640 with anchor 0 starts at x
		/// 590.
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
				// The colour is fixed to AliceBlue here; use the overload that takes a Color for
				// any other tint.
				mSpriteBatch.Draw(mTextFont, new Vector2(xPos, yPos), fontMap.getLetterBox(text[i]), Color.AliceBlue);
				// Advances by the glyph's own box width, so spacing comes entirely from the font
				// map boxes.
				xPos = xPos + fontMap.getLetterBox(text[i]).Width;
			}
		}

		/// <summary>
		/// Same layout as the four-argument overload, but every glyph is drawn with the caller's
		/// colour col.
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
				mSpriteBatch.Draw(mTextFont, new Vector2(xPos, yPos), fontMap.getLetterBox(text[i]), col);
				xPos = xPos + fontMap.getLetterBox(text[i]).Width;
			}
		}

		private void missileLaunch(Player player, Vector2 direction)
		{
			int targetIndex = -1;
			foreach (Enemy enemy in enemies)
			{
				// An enemy counts as near when both |dx| and |dy| are under 200, which makes a
				// square box around the player rather than a circle.
				if (Math.Abs(enemy.getPositionX() - player.getPositionX()) < 200f && Math.Abs(enemy.getPositionY() - player.getPositionY()) < 200f)
				{
					// IndexOf returns the first matching element, and targetIndex keeps the latest
					// near enemy found so far.
					targetIndex = enemies.IndexOf(enemy);
				}
				if (targetIndex == -1)
				{
					continue;
				}
				// Once any near enemy has been found, every later pass through the loop sets the X
				// position of the enemy at targetIndex to 0.
				enemies[targetIndex].setPositionX(0f);
			}
		}
	}
}
