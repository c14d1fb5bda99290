/*
 * Synchronises a networked game and stores its high-score table. On the host, UpdateServer packs
 * players, enemies, active shots, power-ups, pending explosions, lightning, a pending power-up
 * message and, periodically, skin, lives, bombs and score into one packet.
 * ServerReadInputFromClients applies each client's movement, firing, bomb and missile requests. On
 * a client, ClientReadGameStateFromServer reads that packet back in the order it was written,
 * reshaping local lists with adjustEnemyCount and adjustPUCount, and ends the session on any
 * exception. Fields such as explosionsSinceLastCom, messageSinceLastCom and
 * skinSwitchedsinceLastCom queue events between game logic and the next packet, and are cleared
 * once they are sent. High scores are kept as XML in a storage container chosen through the Guide.
 */
#region Using statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

#endregion
namespace Fittest
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region server
        /// <summary>
        /// Builds one state packet in packetWriter and sends it from the host gamer. The order of
        /// the sections is a wire format that ClientReadGameStateFromServer reads back field by
        /// field, so adding, removing or resizing any write here must be mirrored there, or every
        /// later field is misread. It also drains the pending explosion, message and skin-switch
        /// queues.
        /// </summary>
        private void UpdateServer()
        {
            // Write all players' movement updates to the packet writer

            //first we write a short with the nimber of active gamers, so the clients will know how many gamers to try to decode
            packetWriter.Write((short)networkSession.AllGamers.Count);
            // Each gamer becomes four fields: two floats, a ushort and a byte, 11 bytes in all.
            // The client reads the same four fields for every gamer, including its own, so the
            // count written above must match the number of gamers written.
            foreach (NetworkGamer gamer in networkSession.AllGamers)
            {
                // The gamer's index in AllGamers is both the index into player and the 2-bit
                // player number packed below, so only indices 0–3 survive the packing.
                int playerNumber = networkSession.AllGamers.IndexOf(gamer);
                // An exception for one gamer is swallowed, and the loop moves on to the next gamer
                // and then to the later sections.
                try
                {
                    // Speed goes first as two floats, which the client reads with ReadSingle
                    // before the packed bytes.
                    packetWriter.Write(player[playerNumber].getSpeed().X);
                    packetWriter.Write(player[playerNumber].getSpeed().Y);

                    // Layout of the ushort: bits 14–15 hold the player number, bits 3–13 hold X
                    // (0–2047) and bits 0–2 hold the top three bits of a 10-bit Y. Example: player
                    // 2, X 300, Y 500 gives 2<<14 = 32768, plus 300<<3 = 2400, plus (500 & 896)>>7
                    // = 3, for a total of 35171.
                    uint packedNumberAndPosition = 0;
                    packedNumberAndPosition = (uint)(playerNumber << 14);//first 2 bits for players
                    packedNumberAndPosition += ((uint)player[playerNumber].getPositionX() & 0b0000011111111111) << 3;//11 bits for X
                    packedNumberAndPosition += ((uint)player[playerNumber].getPositionY() & 0b0000001110000000) >> 7;//then 3 more for Y
                    // The byte holds Y's low seven bits shifted up by one, plus the vulnerable
                    // flag in bit 0. For Y 500 and vulnerable, (500 & 127)<<1 = 232, plus 1 = 233.
                    // Together with the ushort this limits Y to 0–1023 and X to 0–2047, and other
                    // values are masked to those bits.
                    byte packedYAndVulnerable = (byte)((((uint)player[playerNumber].getPositionY() & 0b0000000001111111) << 1) + (player[playerNumber].isVulnerable ? 1 : 0));
                    packetWriter.Write((ushort)packedNumberAndPosition);//player number, x, then the first 3 bits of y
                    packetWriter.Write(packedYAndVulnerable);//next 7 bits of Y then a vurnerable flag
                }
                catch { }
            }

            // Enemy section: a byte count, then for each enemy a packed int and three floats.
            packetWriter.Write((byte)enemies.Count);             // Omgtruncate
            foreach (Enemy enemy in enemies)
            {
                // Only the types listed below carry extra data, and every other type sends 0 in
                // the 5-bit field. Type ID 1 sends its life value.
                int typeSpecificData = 0;
                switch (enemy.getName())
                {//for types needing type specific data
                    case 1://subBoss: send HP as a short
                        typeSpecificData = enemy.life;
                        break;
                    case ENEMIES.SHOOTER://Shooter: one bit, whether it can die
                        typeSpecificData = ((Shooter)enemy).canDie ? 1 : 0;
                        break;
                    case ENEMIES.FEEDER://feeder: one bit for whether they are currently spitting out a bad thing
                        typeSpecificData = ((Feeder)enemy).shooting ? 1 : 0;
                        break;
                    case ENEMIES.SPINNER://Spinner: num of red arms (1 or 2)
                        Spinner spinner = (Spinner)enemy;
                        typeSpecificData = spinner.count;
                        break;
                }
                // Int layout: bits 26–31 hold the type ID, 21–25 the type-specific value, 10–20 X
                // (0–2047) and 0–9 Y (0–1023). Example: type 5, value 2, X 400, Y 300 packs as
                // 5<<26 + 2<<21 + 400<<10 + 300. Values wider than their field are masked, so only
                // 0–31 of typeSpecificData arrives.
                int packedEnemy = enemy.getName() << 26;//the first 6 bits are thier type ID
                packedEnemy += (typeSpecificData & 0b00000000000000000000000000011111) << 21;//then 5 bits for the type specific data
                packedEnemy += ((int)enemy.getPositionX() & 0b00000000000000000000011111111111) << 10;//then 11 more for X
                packedEnemy += (int)enemy.getPositionY() & 0b00000000000000000000001111111111;//then the last 10 bits for positionY
                packetWriter.Write(packedEnemy);//send it
                // The client reads speed X, speed Y and rotation with ReadSingle, so they must go
                // out as 4-byte floats in this order.
                packetWriter.Write(enemy.getSpeedX());//send speed X
                packetWriter.Write(enemy.getSpeedY());//and Y
                packetWriter.Write(enemy.rotation);//and the rotation
            }


            // Only active shots are sent. The client fills its first N shot slots from this list
            // and deactivates the rest, so a shot's position in activeShots, not in shots, decides
            // its client slot.
            List<Bullet> activeShots = new List<Bullet>();
            foreach (Bullet shot in shots)
            {
                if (shot.isActive)
                {
                    activeShots.Add(shot);
                }
            }
            packetWriter.Write((byte)(activeShots.Count));             // Omgtruncate
            foreach (Bullet shot in activeShots)
            {
                // Uint layout: bits 14–24 hold X (0–2047), bits 4–13 Y (0–1023), bits 2–3 the
                // player number and bits 0–1 the type. Example: X 100, Y 50, player 1, type 2
                // gives 1638400 + 800 + 4 + 2 = 1639206.
                uint packedShot = 0;
                packedShot = ((uint)shot.getPositionX() & 0b0000000011111111111) << 14;//first 11 bits are X
                packedShot += ((uint)shot.getPositionY() & 0b000001111111111) << 4;//then 10 bits for Y
                packedShot += (uint)shot.playerNum << 2;//then 2 for the player number
                packedShot += (uint)shot.type;//then the last 2 for type
                packetWriter.Write(packedShot);//send
                packetWriter.Write(shot.getSpeedX());
                packetWriter.Write(shot.getSpeedY());
            }

            // Power-ups are not bit-packed: four shorts (position and speed cut to whole numbers),
            // a byte type and the flashing bool.
            packetWriter.Write((byte)(powerUps.Count));             // Omgtruncate
            foreach (PowerUp powerUp in powerUps)
            {
                packetWriter.Write((short)(powerUp.getPositionX()));
                packetWriter.Write((short)powerUp.getPositionY());
                packetWriter.Write((short)powerUp.getSpeedX());
                packetWriter.Write((short)powerUp.getSpeedY());
                packetWriter.Write((byte)powerUp.getType());
                packetWriter.Write(powerUp.flashing);
            }

            // Explosions queued since the previous packet are sent as pairs of shorts, and the
            // queue is then cleared, so each queued explosion is written into one packet only.
            packetWriter.Write((byte)(explosionsSinceLastCom.Count));             // Omgtruncate
            foreach (Vector2 expPos in explosionsSinceLastCom)
            {
                packetWriter.Write((short)expPos.X);
                packetWriter.Write((short)expPos.Y);
            }
            explosionsSinceLastCom.Clear();

            // Every lightning bolt is sent on each packet, with its position as shorts and its
            // visible flag. The client rebuilds its list from these.
            packetWriter.Write((byte)(lightningList.Count));             // Omgtruncate
            foreach (Lightning lightning in lightningList)
            {
                packetWriter.Write((short)lightning.getPosition().X);
                packetWriter.Write((short)lightning.getPosition().Y);
                packetWriter.Write(lightning.visible);
            }

            //write whether the message since last com is null
            if (messageSinceLastCom != -1)
            {
                // A value of -1 means no pending power-up message. Otherwise a true flag, the
                // message byte and the player byte are sent, and both fields are reset to -1 so
                // the message goes out once.
                packetWriter.Write(true);
                packetWriter.Write((byte)messageSinceLastCom);
                packetWriter.Write((byte)messageSinceLastComPlayer);
                messageSinceLastComPlayer = -1;
                messageSinceLastCom = -1;
            }
            else
            {
                // A false flag with no payload tells the client that no message bytes follow.
                packetWriter.Write(false);
            }

            //write whether to update the low priority stuff
            bool isLowPriorityUpdate = lowerPriorityNetworkTimer > 3000;
            // The flag is written on every packet so the client knows whether the skin, lives,
            // bombs and score fields follow. This method only reads lowerPriorityNetworkTimer and
            // never resets it.
            packetWriter.Write(isLowPriorityUpdate);
            if (isLowPriorityUpdate)
            {

                packetWriter.Write(skinSwitchedsinceLastCom);
                if (skinSwitchedsinceLastCom)
                {
                    //tell the clients what number m=skin was just set
                    packetWriter.Write((byte)nextSkin);
                }

                // skinSwitchedsinceLastCom is cleared only inside the low-priority branch, so a
                // skin change waits for the next low-priority packet rather than being dropped.
                skinSwitchedsinceLastCom = false;

                //letem all know whats, hisname.. wait were was i.
                ushort livesAndBombs;
                // Lives go in the high byte and bombs in the low byte. Example: 3 lives and 2
                // bombs give 3<<8 + 2 = 770.
                livesAndBombs = (ushort)((byte)lifePool << 8);
                livesAndBombs = (ushort)(livesAndBombs + availableBombs);
                packetWriter.Write(livesAndBombs);
                // The score is sent as a uint and the multiplier as a byte, and the client
                // reverses both casts.
                packetWriter.Write((uint)score.getScore());
                packetWriter.Write((byte)score.multiplier);
            }


            // The cast to LocalNetworkGamer only holds on the machine hosting the session.
            // SendData with no recipient sends to every gamer in the session, and
            // SendDataOptions.None asks for neither reliable nor in-order delivery.
            LocalNetworkGamer server = (LocalNetworkGamer)networkSession.Host;
            server.SendData(packetWriter, SendDataOptions.None);
        }

        /// <summary>
        /// Drains every packet queued for the host's local gamer and applies each one to the
        /// sender's player slot. Client packet order: Vector2 position, Vector2 speed, shooting
        /// bool, Vector2 shot direction, weapon bool (true for bullet, false for fire), lightning
        /// bool, bomb bool, then an Int16 missile count.
        /// </summary>
        private void ServerReadInputFromClients(LocalNetworkGamer gamer)
        {
            // Keep reading updates while data is available.
            while (gamer.IsDataAvailable)
            {
                NetworkGamer remoteGamer;
                // ReceiveData loads the next packet into the shared packetReader and reports its
                // sender, which picks the player slot.
                gamer.ReceiveData(packetReader, out remoteGamer);

                // Discard the data if it was sent by the local gamer running on the server.
                if (!remoteGamer.IsLocal)
                {
                    // A packet that is too short, or a sender missing from AllGamers (IndexOf
                    // gives -1), throws. The catch then drops the rest of that packet, and the
                    // loop goes on to the next packet.
                    try
                    {
                        int playerNum = networkSession.AllGamers.IndexOf(remoteGamer);
                        // Position and speed are taken exactly as the client sent them. The host
                        // does not recompute them and only relays them in UpdateServer.
                        player[playerNum].setPosition(packetReader.ReadVector2());
                        player[playerNum].setSpeed(packetReader.ReadVector2());
                        if (packetReader.ReadBoolean())
                            player[playerNum].startShooting();
                        else
                            player[playerNum].stopShooting();
                        player[playerNum].shotDirection = packetReader.ReadVector2();
                        player[playerNum].currentWeapon = packetReader.ReadBoolean() ? WEAPONS.BULLET : WEAPONS.FIRE;

                        if (packetReader.ReadBoolean())
                        {
                            lightning(player[playerNum], 15, playerNum);
                        }

                        if (packetReader.ReadBoolean())
                        {
                            bomb(playerNum);
                        }

                        // Each requested missile is taken from the front of the missileList pool
                        // and moved into shots. The pool must therefore hold at least missileCount
                        // entries, or missileList[0] throws and the catch ends this packet.
                        short missileCount = packetReader.ReadInt16();
                        for (int i = 0; i < missileCount; i++)
                        {
                            // While the bubble boss has drops, each missile targets a drop chosen
                            // by scaling nextRandom() by the drop count. Otherwise it targets
                            // whatever findTargetableEnemy returns.
                            if (bubbleBoss.drops.Count > 0)//targeting bubbleMissile
                            {
                                shots.Add(missileList[0]);
                                missileList[0].newMissile(player[playerNum].getPosition(), playerNum, bubbleBoss.drops.Count > 0 ? bubbleBoss.drops[(int)(nextRandom()*bubbleBoss.drops.Count)] : null);
                                missileList.Remove(missileList[0]);
                            }
                            else//targeting normally
                            {
                                shots.Add(missileList[0]);
                                missileList[0].newMissile(player[playerNum].getPosition(), playerNum, findTargetableEnemy());
                                missileList.Remove(missileList[0]);
                            }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Reads every queued host packet in the order UpdateServer wrote it and overwrites local
        /// state with it. The whole body sits in one try, so any exception, such as from a short or
        /// misaligned packet, runs the catch. The catch ends the network session and moves to name
        /// entry, the high-score table or the menu.
        /// </summary>
        private void ClientReadGameStateFromServer(LocalNetworkGamer gamer)
        {
            try{

            // localGamerCount is declared outside the loop, so it adds up across all the packets
            // read in one call.
            int localGamerCount = 0;
            bool gamerCountMismatch = false;
            while (gamer.IsDataAvailable)
            {
                gamerCountMismatch = false;
                NetworkGamer sender;

                gamer.ReceiveData(packetReader, out sender);
                //the fist thing we will recieve is the number of gamers
                if (networkSession.AllGamers.Count != packetReader.ReadInt16())
                {
                    // When the host's gamer count differs from this session's list, the rest of
                    // the packet is skipped, and the next ReceiveData replaces the reader's
                    // contents.
                    gamerCountMismatch = true;
                    continue;
                }
                // Gamers are walked in AllGamers order, and all four fields are read for each one
                // so the reader stays aligned with the host's writes.
                foreach (NetworkGamer remoteGamer in networkSession.AllGamers)
                {
                    if (!remoteGamer.IsLocal)
                    {//if we are not loacally controlling this 'gamer' we use the packet writer info to update it
                        Vector2 speed = new Vector2(packetReader.ReadSingle(), packetReader.ReadSingle());
                        uint packedNumberAndPosition = packetReader.ReadUInt16();
                        byte packedYAndVulnerable = packetReader.ReadByte();
                        // Decoding reverses UpdateServer. For 35171 and 233: player = 35171>>14 =
                        // 2, X = (35171 & 16376)>>3 = 300, Y = (35171 & 7)<<7 + (233>>1) = 384 +
                        // 116 = 500, and vulnerable = 233 & 1. The slot comes from the packed
                        // number, not from the loop position.
                        uint playerNum = (packedNumberAndPosition & 0b1100000000000000);//first two bits are the player number
                        playerNum = playerNum >> 14;
                        player[playerNum].setSpeed(speed);

                        player[playerNum].setPositionX((float)((0b0011111111111000 & packedNumberAndPosition) >> 3));//next 11 bits are the x
                        uint positionY = (uint)((0b0000000000000111) & packedNumberAndPosition);
                        positionY = positionY << 7;
                        positionY = positionY + (uint)(packedYAndVulnerable >> 1);

                        System.Console.WriteLine(positionY);
                        player[playerNum].setPositionY(positionY);

                        player[playerNum].isVulnerable = (packedYAndVulnerable & 0b00000001) > 0;//last bit is vurnerable or not
                    }
                    else
                    {
                        // This client's own gamers are not overwritten from the host, so local
                        // movement stays as computed here. Their bytes are read and discarded only
                        // to keep the reader aligned.
                        localGamerCount++;
                        packetReader.ReadSingle();//throw away
                        packetReader.ReadSingle();//throw away
                        packetReader.ReadUInt16();//both uint/byte
                        packetReader.ReadByte();
                    }
                }


                // The client leaves when none of its gamers has appeared in the host's list during
                // this call and timeSinceGameJoined is over 3000. It resets the menu state,
                // disposes and nulls the session, clears all five player slots and returns without
                // reading the rest of the packet.
                if (localGamerCount == 0 && timeSinceGameJoined > 3000 && !gamerCountMismatch)//every player has died
                {
                    gameState = GAMESTATES.MENU;
                    menuRotation = MathHelper.PiOver2;
                    curMenu = 0;
                    tempMessage = new TempMessage("No more lives available, Game over", 3000, Color.Red);

                    //leave verification: its gotta be there, it just has to!
                    networkSession.Dispose();
                    networkSession = null;
                    timeSinceGameJoined = 0;

                    gameState = GAMESTATES.MENU;
                    for (int i = 0; i < 5; i++)
                        player[i] = null;
                    curItem = 0;
                    menuRotation = 0;
                    angleToRotateTo = MathHelper.PiOver2;
                    stopAllVibrations();
                    return;
                }

                Console.WriteLine("localGamerCount=" + localGamerCount);


                // adjustEnemyCount first reduces the list to exactly enemyCount plain Enemy
                // objects. Each one is then overwritten from its packed int, so index i mirrors
                // the host's i-th enemy.
                int enemyCount = packetReader.ReadByte();             // Omgtruncate
                adjustEnemyCount(enemyCount);
                for (int i = 0; i < enemyCount; i++)            // OmgTruncate
                {
                    int packedEnemy = packetReader.ReadInt32();//grab the ints
                    // Decoding reverses the enemy layout: type from bits 26–31, the extra value
                    // from 21–25, X from 10–20 and Y from 0–9. For example, 400<<10 + 300 yields X
                    // 400 and Y 300.
                    enemies[i].name = (int)((packedEnemy & 0b11111100000000000000000000000000) >> 26);
                    int typeSpecificData = (packedEnemy & 0b00000011111000000000000000000000) >> 21;
                    // Types with their own behaviour replace the placeholder with a new instance
                    // of their class, copying its current position before X and Y are set below.
                    // These instances are rebuilt on every packet because adjustEnemyCount
                    // discards them. The boss, web and missile types only receive their animation.
                    switch (enemies[i].getName())
                    {//for types needing type specific data
                        case 1://subBoss: receive and set the health
                            enemies[i].life = typeSpecificData;
                            break;
                        case ENEMIES.SHOOTER://Shooter: one bit, whether it can die
                            Shooter shooter = new Shooter(enemies[i].getPosition(), ref aShooters[nextSkin]);
                            shooter.canDie = typeSpecificData == 1;
                            enemies[i] = shooter;
                            break;
                        case ENEMIES.FEEDER://feeder: set whether it is shooting
                            Feeder feeder = new Feeder(enemies[i].getPosition(), ref aShooters[nextSkin]);
                            feeder.shooting = typeSpecificData == 1;
                            feeder.isNetworked = true;
                            enemies[i] = feeder;
                            break;
                        case ENEMIES.SPINNER://Spinner: num of red arms (1 or 2)
                            Spinner spinner = new Spinner(enemies[i].getPosition(), ref aSpinner[nextSkin]);
                            spinner.count = typeSpecificData;
                            enemies[i] = spinner;
                            break;
                        case ENEMIES.SUPER_SQUID: enemies[i].animation = aSuperSquid; break;
                        case ENEMIES.SPIDER_BOSS: enemies[i].animation = aSpiderBossHead; break;
                        case ENEMIES.SPIDER_BOSS_WEB: enemies[i].animation = aSpiderBossWeb; break;
                        case ENEMIES.MISSILE: enemies[i].animation = aMissile; break;
                    }
                    enemies[i].setPositionX((float)((packedEnemy & 0b00000000000111111111110000000000) >> 10));
                    enemies[i].setPositionY((float)(packedEnemy & 0b00000000000000000000001111111111));
                    enemies[i].setSpeedX(packetReader.ReadSingle());
                    enemies[i].setSpeedY(packetReader.ReadSingle());
                    enemies[i].rotation = packetReader.ReadSingle();
                }

                // Shots are pooled: the first activeShotCount entries are activated and filled,
                // and the rest are deactivated. shots must therefore already hold at least that
                // many entries, or the catch ends the session.
                int activeShotCount = packetReader.ReadByte(); 
                for (int i = 0; i < activeShotCount; i++)            // OmgTruncate
                {
                    shots[i].isActive = true;
                    uint packedShot = packetReader.ReadUInt32();
                    // Decoding reverses the shot layout. For 1639206 this gives X 100, Y 50,
                    // player 1 and type 2.
                    shots[i].setPositionX((float)((0b00000001111111111100000000000000 & packedShot) >> 14));
                    shots[i].setPositionY((float)((0b00000000000000000011111111110000 & packedShot) >> 4));
                    shots[i].playerNum = ((int)packedShot & 0b00001100) >> 2;
                    shots[i].type = (int)packedShot & 0b00000011;
                    shots[i].setSpeed(new Vector2(packetReader.ReadSingle(), packetReader.ReadSingle()));
                }
                for (int i = activeShotCount; i < shots.Count; i++)
                {
                    shots[i].isActive = false;
                }


                // adjustPUCount trims or pads powerUps to the sent count, and then every field of
                // each entry is overwritten, so the placeholder values never remain.
                int powerupCount = packetReader.ReadByte();             // Omgtruncate
                adjustPUCount(powerupCount);
                for (int i = 0; i < powerupCount; i++)            // OmgTruncate
                {
                    powerUps[i].setPositionX(packetReader.ReadInt16());
                    powerUps[i].setPositionY(packetReader.ReadInt16());
                    powerUps[i].setSpeedX(packetReader.ReadInt16());
                    powerUps[i].setSpeedY(packetReader.ReadInt16());
                    powerUps[i].setType(packetReader.ReadByte());
                    powerUps[i].flashing = packetReader.ReadBoolean();
                }

                
                // Received explosions are added to the same queue the host uses, then played at
                // once through particleExplosion and cleared. Any explosions already queued
                // locally are played along with them.
                int explosionCount = packetReader.ReadByte();   
                for (int i = 0; i < explosionCount; i++)        
                {
                    Vector2 explosionPosition = new Vector2(packetReader.ReadInt16(), packetReader.ReadInt16());
                    explosionsSinceLastCom.Add(explosionPosition);
                }

                foreach (Vector2 expPos in explosionsSinceLastCom)
                {
                    particleExplosion(expPos,0,0,0);
                }
                explosionsSinceLastCom.Clear();
                
                // Lightning is rebuilt from scratch on every packet. Each bolt is created with a
                // null first argument, and only its position and visibility are set.
                lightningList.Clear();//clear out last frame's lightning
                int numLightning = packetReader.ReadByte();             // Omgtruncate
                for (int i = 0; i < numLightning; i++)            // OmgTruncate
                {
                    lightningList.Add(new Lightning(null, 5));
                    lightningList[i].setPositionX(packetReader.ReadInt16());
                    lightningList[i].setPositionY(packetReader.ReadInt16());
                    lightningList[i].visible = packetReader.ReadBoolean();
                }

                //recieve whether the message since last com is null
                if (packetReader.ReadBoolean())
                {
                    // The message byte is a power-up type. The switch plays a cue and shows a
                    // message with a duration of 2000, naming the player 1-based, so a player byte
                    // of 0 shows as Player 1. Any value not listed does nothing.
                    messageSinceLastCom = packetReader.ReadByte();
                    messageSinceLastComPlayer = packetReader.ReadByte();
                    //Play sound effects
                    switch (messageSinceLastCom)
                    {
                        case POWER_UP.LIFE:
                        Play("Fittest PlayerPowerup Life Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer+1) + " got 1 life", 2000);
                        break;

                    case POWER_UP.MULTISHOT:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got more bullets", 2000);
                        break;


                    case POWER_UP.SHOOT_SPEED:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer+1) + " got faster shots", 2000);
                        break;

                    case POWER_UP.BOMB:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer+1) + " got 1 bomb", 2000);
                        break;

                    case POWER_UP.SHIELD:
                        Play("Fittest PlayerPowerup Shield Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got a shield", 2000);
                        break;

                    case POWER_UP.LIGHTNING:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got improved lightning", 2000);
                        break;

                    case POWER_UP.MISSILE:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got more missiles", 2000);
                        break;

                    case POWER_UP.CHAFF:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got improved chaffs", 2000);
                        break;

                    // Unlike the other cases, TIMESLOW names no player, and FIRE below plays no
                    // cue.
                    case POWER_UP.TIMESLOW:
                        Play("Fittest PlayerPowerup Bomb Ver1");
                        tempMessage = new TempMessage("TIMESLOW" , 2000);
                        break;

                    case POWER_UP.FIRE:
                        tempMessage = new TempMessage("Player " + (messageSinceLastComPlayer + 1) + " got improved flames", 2000);
                        break;

                    }





                }


                //recieve whether this is a low priority update
                if (packetReader.ReadBoolean())
                {
                    // The low-priority payload mirrors the host: an optional skin byte behind a
                    // flag, which restarts the skin transition at step 0, then lives and bombs,
                    // score and multiplier.
                    if (packetReader.ReadBoolean())
                    {//start switching skins

                        //start switching skins
                        nextSkin = packetReader.ReadByte();
                        skinSwitchStep = 0;
                        switchingSkins = true;
                    }

                    ushort livesAndBombs = packetReader.ReadUInt16();
                    // The low byte holds the bombs, and subtracting it before shifting leaves the
                    // lives. For example, 770 gives 2 bombs and (770 - 2)>>8 = 3 lives.
                    availableBombs = livesAndBombs & 0b0000000011111111;
                    lifePool = ((livesAndBombs - availableBombs) >> 8);
                    score.setScore((int)packetReader.ReadUInt32());
                    score.multiplier = packetReader.ReadByte();
                }

            }
            }
            catch
            {
                // Controllers are reset to Not_Set and the high-score table is loaded to choose
                // the next screen. That load may block on the storage selector if no device is
                // connected.
                playerController = new int[] { (int)PlayerState.Not_Set, (int)PlayerState.Not_Set, (int)PlayerState.Not_Set, (int)PlayerState.Not_Set };
                highScoreData = LoadHighScores(HighScoresFilename);
                // Score[9] is the tenth entry, the lowest in the default table, so beating it
                // leads to name entry. If no device made high scores available, the menu is shown
                // instead and its music is restarted.
                if(highScoreData.Score[9] < score.getScore() && highScoresAvailable)
                    gameState = GAMESTATES.NAME_ENTRY;
                else if(highScoresAvailable)
                    gameState = GAMESTATES.HIGHSCORES;
                else{
                    gameState = GAMESTATES.MENU;
                    curItem = 0;
                    menuRotation = 0;
                    angleToRotateTo = MathHelper.PiOver2;
                    for (int i = 0; i < 5; i++)
                        player[i] = null;
                    tempMessage = null;
                    music.Stop(AudioStopOptions.Immediate);
                    music = soundBank.GetCue("dark");
                    music.Play();
                
                
                }

                //leave verification: its gotta be there, it just has to!
                networkSession.Dispose();
                // The session is disposed and nulled on this path as well, so code that runs
                // afterwards sees networkSession as null.
                networkSession = null;
                timeSinceGameJoined = 0;
            }
        }
        /// <summary>
        /// Returns the enemy IDs whose STARTING_ROUND the static round has reached, in a fixed
        /// order, and an empty list when round is below every threshold. The STIKER threshold
        /// unlocks the STIKER_HIVE ID.
        /// </summary>
        public static List<int> getUnlockedEnemies(){
            List<int> unlocked = new List<int>();
            if(round >= BOUNCER.STARTING_ROUND)
            unlocked.Add(ENEMIES.BOUNCER);
            if(round >= FEEDER.STARTING_ROUND)
            unlocked.Add(ENEMIES.FEEDER);
            if(round >= FLOATER.STARTING_ROUND)
            unlocked.Add(ENEMIES.FLOATER);
            if(round >= LEECH.STARTING_ROUND)
            unlocked.Add(ENEMIES.LEECH);
            if(round >= ROD.STARTING_ROUND)
            unlocked.Add(ENEMIES.ROD);
            if(round >= SEEKER.STARTING_ROUND)
            unlocked.Add(ENEMIES.SEEKER);
            if(round >= SHOOTER.STARTING_ROUND)
            unlocked.Add(ENEMIES.SHOOTER);
            if(round >= SHRINKER.STARTING_ROUND)
            unlocked.Add(ENEMIES.SHRINKER);
            if(round >= SPINNER.STARTING_ROUND)
            unlocked.Add(ENEMIES.SPINNER);
            if(round >= SQUIDDY.STARTING_ROUND)
            unlocked.Add(ENEMIES.SQUIDDY);
            if(round >= STIKER.STARTING_ROUND)
            unlocked.Add(ENEMIES.STIKER_HIVE);
            if(round >= ABSORBER.STARTING_ROUND)
            unlocked.Add(ENEMIES.ABSORBER);
            return unlocked;
        }
        /// <summary>
        /// Removes every entry whose ToString is not the base class name, which drops the Shooter,
        /// Feeder and Spinner instances built by the previous packet. It then removes from the
        /// front or adds new Enemy objects at Vector2.Zero until the count matches. enemiesToRemove
        /// collects the entries first so that enemies is not changed while it is being enumerated.
        /// </summary>
        private void adjustEnemyCount(int count)
        {
            foreach (Enemy checkEnemy in enemies)
            {
                if (checkEnemy.ToString() != "Fittest.Enemy")
                {
                    enemiesToRemove.Add(checkEnemy);
                }
            }
            foreach (Enemy enemyToRemove in enemiesToRemove)
            {
                enemies.Remove(enemyToRemove);
            }
            enemiesToRemove.Clear();
            while (enemies.Count != count)
            {
                if (enemies.Count > count)
                {
                    enemies.Remove(enemies[0]);
                }
                else
                {
                    enemies.Add(new Enemy(Vector2.Zero));
                }
            }
        }
        /// <summary>
        /// Trims from the front or pads like adjustEnemyCount, but without removing by type. New
        /// entries use type 0 and aPlayer[0] and are overwritten by the caller.
        /// </summary>
        private void adjustPUCount(int count)
        {
            while (powerUps.Count != count)
            {
                if (powerUps.Count > count)
                {
                    powerUps.Remove(powerUps[0]);
                }
                else
                {
                    powerUps.Add(new PowerUp(Vector2.Zero, 0, ref aPlayer[0]));
                }
            }
        }
        #endregion

        #region highscores
        /// <summary>
        /// The table is stored in the static data2save because the callback may run later. With a
        /// connected device it saves at once; otherwise it opens the Guide storage selector
        /// asynchronously and saves after the choice. If no connected device results, nothing is
        /// written.
        /// </summary>
        public static void SaveHighScores(HighScoreData data, string filename)
        {
            data2save = data;

            // If we don't already have a storage device, the iterate until the user selects one. (Or cancels.)
            if (device != null && device.IsConnected)
            {
                SaveHighScoresCallback(null);
            }
            else
            {
                Guide.BeginShowStorageDeviceSelector(SaveHighScoresCallback, null);
            }
        }

        /// <summary>
        /// A null result, from the direct call, reuses the cached device. A completed result stores
        /// the chosen device for later saves and loads. File.Create overwrites any earlier
        /// highscores.lst in the container.
        /// </summary>
        static void SaveHighScoresCallback(IAsyncResult result)
        {
            // If we have just come back from the Guide UI, grab the storage device they selected.
            if (result != null && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);
            }

            // If the user selected a storage device, save the high scores.
            if (device != null && device.IsConnected)
            {
                using (StorageContainer container = device.OpenContainer("Fittest"))
                {
                    // Get the path of the save game
                    string filename = Path.Combine(container.Path, "highscores.lst");

                    // Open the file, creating it if necessary
                    using (FileStream stream = File.Create(filename))
                    {
                        // Convert the object to XML data and put it in the stream
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                        try
                        {
                            serializer.Serialize(stream, data2save);
                        }
                        finally
                        {
                            // Close the file
                            stream.Close();
                            container.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the high score table.
        /// </summary>
        /// <param name="filename">The filename to use.</param>

        public HighScoreData LoadHighScores(string filename)
        {
            // If we don't already have a storage device, the iterate until the user selects one. (Or cancels.)
            if (device != null && device.IsConnected)
            {
                LoadHighScoresCallback(null);
            }
            else
            {
                // Waits for the selector, so that the table is loaded before it is returned.
                IAsyncResult result = Guide.BeginShowStorageDeviceSelector(null, null);
                // Passing no callback and waiting on the handle blocks this call until the
                // selector closes. The callback code then runs synchronously, and the method
                // returns whatever data holds, which is the earlier table if no device was
                // connected.
                result.AsyncWaitHandle.WaitOne();
                LoadHighScoresCallback(result);
            }
            return data;
        }

        /// <summary>
        /// Once a device is connected, this marks high scores as available and deserializes
        /// highscores.lst from the container.
        /// </summary>
        void LoadHighScoresCallback(IAsyncResult result)
        {

            // If we have just come back from the Guide UI, grab the storage device they selected.
            if (result != null && result.IsCompleted)
            {
                device = Guide.EndShowStorageDeviceSelector(result);
            }

            // If the user selected a storage device, load the high scores.
            if (device != null && device.IsConnected)
            {
                highScoresAvailable = true;
                using (StorageContainer container = device.OpenContainer("Fittest"))
                {
                    // Get the path of the save game
                    string filename = Path.Combine(container.Path, "highscores.lst");

                    // Check to see whether the save exists
                    if (File.Exists(filename))
                    {

                        // Open the file
                        using (FileStream stream = File.Open(filename, FileMode.Open))
                        {
                            try
                            {
                                // Read the data from the file
                                XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
                                data = (HighScoreData)serializer.Deserialize(stream);
                            }
                            finally
                            {
                                // Close the file
                                stream.Close();
                                container.Dispose();
                            }
                        }
                    }
                    else
                    {
                        container.Dispose();
                        // With no file present, it builds a ten-entry table scored from 5500 at
                        // index 0 down to 1000 at index 9 in steps of 500.
                        data = new HighScoreData(10);
                        data.PlayerName[0] = "Al";
                        data.Score[0] = 5500;
                        data.PlayerName[1] = "Mark";
                        data.Score[1] = 5000;
                        data.PlayerName[2] = "Jane";
                        data.Score[2] = 4500;
                        data.PlayerName[3] = "Paul";
                        data.Score[3] = 4000;
                        data.PlayerName[4] = "Simon";
                        data.Score[4] = 3500;
                        data.PlayerName[5] = "Kelly";
                        data.Score[5] = 3000;
                        data.PlayerName[6] = "Alice";
                        data.Score[6] = 2500;
                        data.PlayerName[7] = "Frank";
                        data.Score[7] = 2000;
                        data.PlayerName[8] = "Dave";
                        data.Score[8] = 1500;
                        data.PlayerName[9] = "Andrew";
                        data.Score[9] = 1000;

                        // Saving the defaults means the next load finds the file. SaveHighScores
                        // reuses the connected device, so no second selector is shown.
                        SaveHighScores(data, filename);
                    }
                }
            }
        }
        #endregion
    }
}
