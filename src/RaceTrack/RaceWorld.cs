/*
 * Holds the state of one race track: walls, vehicles, props, monsters, the racing line and a
 * spatial partition for vehicles, reached mostly through the lazily created singleton Instance.
 * Track loading fills it through the Add methods and SetPartition. AttachMonsters then collects
 * monster components from three scene roots, keys them by name and gives each an index through the
 * shared NameIndexer. Init starts the monsters, UpdateMonsters advances them each frame, and
 * Uninit clears walls, vehicles, props and monsters so the same instance can hold the next track.
 * On clients, SetupClient subscribes to monster network messages, which carry that index and are
 * resolved back to a monster by name before being forwarded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameNetwork;
using CyvoRio;
using Misc;

namespace RaceTrack
{
    /// <summary>
    /// 赛道世界(Race world)
    /// </summary>
    public sealed class RaceWorld
    {
        class Nested
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1409:RemoveUnnecessaryCode", Justification = "ForSingleton")]
            static Nested()
            {
            }

            /// <summary>
            /// The runtime builds this once, on first access to Nested, which only happens when
            /// RaceWorld.Instance is first read.
            /// </summary>
            internal static readonly RaceWorld Instance = new RaceWorld();
        }

        /// <summary>
        /// 获取RaceWorld单例.
        /// </summary>
        public static RaceWorld Instance
        {
            get { return Nested.Instance; }
        }

        public RacingLine RacingLine
        {
            get { return racingLine; }
        }

        /// <summary>
        /// Allocated with the world and never reassigned; Uninit clears its contents instead, so a
        /// reference taken from RacingLine remains the same object across tracks.
        /// </summary>
        private RacingLine racingLine = new RacingLine();

        /// <summary>
        /// 获取按位置组织的车辆结构.
        /// </summary>
        /// <value>The cells of vehicles. </value>
        public WorldPartition<IAutoCar> PartitionOfVehicle {
            get { return partitionOfVehicle; }
        }

        /// <summary>
        /// Stays null until SetPartition is called and is set back to null by Uninit, so readers of
        /// PartitionOfVehicle have to handle null between tracks.
        /// </summary>
        private WorldPartition<IAutoCar> partitionOfVehicle;

        /// <summary>
        /// 获取赛道上怪物列表.
        /// </summary>
        /// <value>怪物列表.</value>
        public IEnumerable<IMonster> Monsters
        {
            // Enumerates the live dictionary values, so adding or removing monsters while a caller
            // is iterating makes the enumerator throw.
            get { return monsters.Values; }
        }

        /// <summary>
        /// 获取赛道上车辆列表.
        /// </summary>
        public IList<IAutoCar> Vehicles
        {
            // Returns the backing list itself, so callers can add to or clear it directly, just as
            // AddVehicle and Uninit do.
            get { return vehicles; }
        }

        /// <summary>
        /// 获取赛道上NPC车辆列表.
        /// </summary>
        public IEnumerable<NPCCar> NpcCars
        {
            // Filters lazily: nothing is checked until the caller enumerates, and each enumeration
            // walks Vehicles again, yielding only the entries that are NPCCar instances.
            get
            {
                foreach (Car car in Vehicles)
                {
                    NPCCar npcCar = car as NPCCar;
                    if (null != npcCar)
                    {
                        yield return npcCar;
                    }
                }
            }
        }

        /// <summary>
        /// 获取赛道上阻挡(不可穿过区域的边)的列表.
        /// </summary>
        public IList<Wall> Walls
        {
            get { return walls; }
        }

        /// <summary>
        /// 获取或设置障碍列表.
        /// </summary>
        public IList<IObstacle> Obstacles { get; set; }

        /// <summary>
        /// 获取或设置道具字典. key is prop's name.
        /// </summary>
        /// <value>The props.</value>
        public IDictionary<string, IProp> Props { get; set; }

        /// <summary>
        /// 获取或设置赛车的 Name Indexer.
        /// </summary>
        /// <value>The vehicle indexer.</value>
        public Misc.NameIndexer NameIndexer { get; set; }
        
        private List<Wall> walls = new List<Wall>();
        private List<IAutoCar> vehicles = new List<IAutoCar>();
        private Dictionary<string, IMonster> monsters = new Dictionary<string, IMonster>();

        /// <summary>
        /// Each of these four public arrays is allocated with three entries that start at zero.
        /// </summary>
        public float[] PropTimeLengthArray = new float[3];
        public float[] TimingTimeLengthArray = new float[3];
        public float[] PropDistanceBiasArray = new float[3];
        public float[] TimingDistanceBiasArray = new float[3];
        
        /// <summary>
        /// 初始化RaceWorld实例. 
        /// 构建出空的赛道场景, 其中阻挡, 道具, 监测区域和NPC车辆的数量均为零.
        /// </summary>
        private RaceWorld()
        {
            // Only Props and NameIndexer are created here; Obstacles is left null and the
            // partition stays unset until SetPartition.
            this.Props = new System.Collections.Generic.Dictionary<string, IProp>();
            this.NameIndexer = new Misc.NameIndexer();
        }

        /// <summary>
        /// 创建RaceWorld实例. 
        /// 构建出空的赛道场景, 其中阻挡, 道具, 监测区域和NPC车辆的数量均为零.
        /// </summary>
        /// <returns>RaceWorld实例.</returns>
        public static RaceWorld CreateWorld()
        {
            // Returns a new world separate from the singleton, with empty collections of its own
            // that it shares with no other instance.
            return new RaceWorld();
        }

        /// <summary>
        /// 添加一个阻挡(墙体).
        /// </summary>
        /// <param name="wall">阻挡(墙体).</param>
        public void AddWall(Wall wall)
        {
            // No duplicate check is made, so a wall added twice is stored twice.
            Walls.Add(wall);
        }

        /// <summary>
        /// 添加一辆车.
        /// </summary>
        /// <param name="vehicle">车.</param>
        public void AddVehicle(IAutoCar vehicle)
        {
            Vehicles.Add(vehicle);
        }

        /// <summary>
        /// 添加一个道具.
        /// </summary>
        /// <param name="name">道具名. 名称必须唯一.</param>
        /// <param name="prop">道具.</param>
        /// <remarks>名称已经存在的道具不会被添加.</remarks>
        public void AddProp(string name, IProp prop)
        {
            // When the name is already present the new prop is dropped without notice and the
            // first one stays registered.
            if (!this.Props.ContainsKey(name))
            {
                this.Props.Add(name, prop);
            }
        }

        /// <summary>
        /// 移除一个道具.
        /// </summary>
        /// <param name="name">道具名. 名称必须是已经存在.</param>
        public void RemoveProp(string name)
        {
            // With the Dictionary installed by the constructor, removing an absent name does
            // nothing and raises no error.
            this.Props.Remove(name);
        }

        /// <summary>
        /// 获取命名的道具.
        /// 用名称获取道具, 只能获取已经添加的道具.
        /// </summary>
        /// <param name="name">命名的道具名称.</param>
        /// <returns>命名的道具.</returns>
        public IProp Prop(string name)
        {
            // With the Dictionary installed by the constructor, an unknown name throws
            // KeyNotFoundException, so call HasProp first when the name may be missing.
            return this.Props[name];
        }

        /// <summary>
        /// 是否存在指定名称的道具.
        /// </summary>
        /// <param name="name">道具名称.</param>
        /// <returns>存在时返回<c>true</c> ,否则返回 <c>false</c>.</returns>
        public bool HasProp(string name)
        {
            return this.Props.ContainsKey(name);
        }

        /// <summary>
        /// 添加一段封闭/半封闭的按顺序连通的阻挡(墙体).
        /// </summary>
        /// <param name="chain">墙体.</param>
        /// <remarks>
        /// chain的顶点数至少需为２. 
        /// 如果chain是封闭的, 则构造出一个封闭的地图边界, 
        /// 否则持不是封闭的(chain的起点和终点不是互相连通的)情况.
        /// </remarks>
        public void AddWallChain(Chain chain)
        {
            // A chain of fewer than two points forms no segment, so nothing is added.
            if (chain.Vectors.Count < 2)
            {
                return;
            }

            // Walls join consecutive points only: points A, B, C, D yield walls AB, BC and CD,
            // three in all; no wall runs from D back to A, so an enclosed boundary needs the last
            // point to repeat the first.
            int preIndex = 0;
            for (int index = 1; index < chain.Vectors.Count; ++index)
            {
                AddWall(new Wall(chain.Vectors[preIndex], chain.Vectors[index]));
                preIndex = index;
            }
        }

        /// <summary>
        /// 获取命名的怪物.
        /// </summary>
        /// <param name="name">怪物名称.</param>
        /// <returns>命名的怪物.</returns>
        public IMonster Monster(string name)
        {
            // A missing name is logged to both the trace and the Unity console and reported as
            // null rather than thrown.
            if (!this.monsters.ContainsKey(name))
            {
                ATrace.Say("No monster:" + name);
				Debug.Log("No monster:" + name);
                return null;
            }
            return this.monsters[name];
        }

        /// <summary>
        /// 获取命名的怪物.
        /// </summary>
        /// <param name="index">怪物编号.</param>
        /// <returns>编号的怪物.</returns>
        public IMonster Monster(int index)
        {
            // Numeric indices arrive in network messages; the name behind each index is set by
            // SetupIndicesInSceneForMonsters when AttachMonsters runs.
            string name = NameIndexer.Index2Name(index);
            if (name != null)
            {
                return Monster(name);
            }
            ATrace.Say("No monster with index: " + index);
			Debug.Log("No monster with index: " + index);
            return null;
        }

        /// <summary>
        /// 附加怪物.
        /// 遍历赛场物件中, 所有附有怪物组件的物件, 并把它们注册到怪物列表中.
        /// </summary>
        public void AttachMonsters()
        {
            // Monsters are gathered from these three scene objects in this order, so when two
            // share a name the one under the earlier root is kept.
            string[] objectNames = new string[]{"monster", "CullObjects", "Scene/npc"};

            foreach(var objectName in objectNames){
                var monsterList = GameObjectUtil.GetComponentsInChildren<BaseMonsterBehaviour>(objectName);
                if(monsterList != null && monsterList.Length > 0){
                    foreach(var monster in monsterList){
                        // Names already in the dictionary, whether from an earlier root or an
                        // earlier call, are skipped with a warning so each name maps to a single
                        // monster.
                        if(monsters.ContainsKey(monster.Name))
                        {
                            Debug.LogWarning("Duplicated monster name: [" + monster.Name +"]");
                            continue;
                        }
                        monsters.Add(monster.Name, monster);
                    }
                }
            }

            // Indices are rebuilt from the full set of registered names after each collection
            // pass, not only from the monsters just found.
            SetupIndicesInSceneForMonsters();
        }

        /// <summary>
        /// 清除怪物列表.
        /// </summary>
        public void ClearMonsters()
        {
            // Only forgets the monsters without calling their Uninit; UninitMonsters makes that
            // call before clearing.
            this.monsters.Clear();
        }
        
        /// <summary>
        /// 设置赛道的分区结构. 
        /// 把赛道分割成相同大小的矩形(长方形)分区(cell), 用于各种检测.
        /// </summary>
        /// <param name="boundary">区域.</param>
        /// <param name="cellCountX">区域的垂直分割的分区数.</param>
        /// <param name="cellCountY">区域的水平分割的分区数.</param>
        /// <remarks>
        /// 调用该方法, 就把赛道分割成cellCountX × cellCountY 个分区; 矩形.
        /// 赛道主要的分区检测是车辆间的碰撞检测.
        /// </remarks>
        public void SetPartition(Bounds2D boundary, int cellCountX, int cellCountY)
        {
            // Each call replaces any earlier partition with a fresh one, discarding the old one
            // and whatever it held.
            this.partitionOfVehicle = new WorldPartition<IAutoCar>();
            this.partitionOfVehicle.CreateCells(boundary, cellCountX, cellCountY);
        }

        /// <summary>
        /// 更新怪物.
        /// </summary>
        public void UpdateMonsters()
        {
            // While the game is paused, neither monster states nor the server cache advance.
            if (AppMain.Instance.Pause) return;
            
            foreach (var monster in Monsters)
            {
                monster.UpdateState();
            }

            // Only the server, and only when monster movement sending is not disabled in the
            // configuration, advances the server-side cache by the frame time.
            if (NetworkManager.Instance.IsServer &&
                !SystemConfig.Instance.DisableMonsterMovementMessageSending)
            {
                ServerInfoCache.Instance.Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// 赛道场景坐标在指定坐标的距离范围内，获取赛车. 
        /// </summary>
        /// <param name="position">赛道场景坐标.</param>
        /// <param name="sqrDistance">选车的距离的平方.</param>
        /// <returns>赛车.</returns>
        /// <remarks>
        /// 参数sqrDistance需为一个距离的平方. 该方法会获取离指定距离较近的赛车.
        /// 根据sqrDistance，就可以确定赛车的范围. 当多辆赛车满足条件时，只返回第一个找到的赛车.
        /// 如果没有赛车满足条件，则返回null.
        /// </remarks>
        public IAutoCar GetVehicleInRange(Vector2 position, float sqrDistance)
        {
            // Uses a strict comparison on squared distance: with sqrDistance 25 the radius is 5, a
            // car exactly 5 away is not returned, and the first match in list order wins.
            foreach (var v in Vehicles)
            {
                Vector2 delta = v.Pos - position;
                if (delta.sqrMagnitude < sqrDistance)
                {
                    return v;
                }
            }
            return null;
        }

        public IAutoCar GetVehicleNotDeadInRange(Vector2 position, float sqrDistance)
        {
            // Same search as GetVehicleInRange, but dead vehicles are skipped, so a dead car
            // closer than a live one never hides the live one.
            foreach(var v in Vehicles)
            {
                if (!v.IsDead)
                {
                    Vector2 delta = v.Pos - position;
                    if (delta.sqrMagnitude < sqrDistance)
                    {
                        return v;
                    }
                }
            }
            return null;
        }




        /// <summary>
        /// 获取指定赛道场景坐标附近的赛车.
        /// </summary>
        /// <param name="position">赛道场景坐标.</param>
        /// <param name="weakDistance">附近的赛车范围.</param>
        /// <returns>指定赛道场景坐标附近的赛车.</returns>
        /// <remarks>附近的含义取决于weakDistance.</remarks>
        public IEnumerable<IAutoCar> VehiclesWeakNear(Vector2 position, float weakDistance)
        {
            // Lazy and inclusive: the list is walked only while the caller enumerates, a vehicle
            // whose weak distance equals weakDistance is included, and changing Vehicles during
            // that enumeration makes the list enumerator throw.
            foreach (var v in Vehicles)
            {
                if (MathfEx.WeakDistance(v.Pos, position) <= weakDistance)
                {
                    yield return v;
                }
            }
        }

        /// <summary>
        /// 获取指定赛道场景坐标附近的怪物.
        /// </summary>
        /// <param name="position">赛道场景坐标.</param>
        /// <param name="weakDistance">附近的怪物范围.</param>
        /// <returns>指定位置附近的怪物.</returns>
        /// <remarks>附近的含义取决于weakDistance.</remarks>
        public IEnumerable<IMonster> MonstersWeakNear(Vector2 position, float weakDistance)
        {
            // Same lazy, inclusive filter, applied to the monster dictionary's values.
            foreach (var monster in Monsters)
            {
                if (MathfEx.WeakDistance(monster.Pos, position) <= weakDistance)
                {
                    yield return monster;
                }
            }
        }

        /// <summary>
        /// 获取指定坐标附近的道具.
        /// </summary>
        /// <param name="position">坐标.</param>
        /// <param name="weakDistance">附近的道具范围.</param>
        /// <returns>指定坐标附近的道具.</returns>
        /// <remarks>附近的含义取决于weakDistance. 当道具不为空时返回道具,否则输出道具已被破坏.</remarks> 
        public IEnumerable<IProp> PropsWeakNear(Vector2 position, float weakDistance)
        {
            foreach (IProp item in Props.Values)
            {
                // Null entries stay in the dictionary; they are logged and skipped on every
                // enumeration rather than removed.
                if (item != null)
                {
                    if (MathfEx.WeakDistance(item.Pos, position) <= weakDistance)
                    {
                        yield return item;
                    }
                }
                else
                {
                    Debug.Log ("PropsWeakNear---> prop has been destroyed!");
                }       
            }
        }

        public void Init()
        {
            Debug.Log("RaceWorld.Init()");
            // Starts only monsters already registered, so AttachMonsters has to run before Init
            // for any monster to start.
            StartMonsters();
        }

        public void Uninit()
        {
            Debug.Log("1 --- RaceWorld.Uninit()");
            // Clears the collections in place, so references obtained earlier through Vehicles,
            // Walls or Props now see them empty.
            Vehicles.Clear();
            Props.Clear();
            Walls.Clear();
            // Monsters get their own Uninit call before the dictionary is cleared; clearing first
            // would leave nothing to iterate.
            UninitMonsters();
            racingLine.Clear();
            // Until SetPartition runs again, PartitionOfVehicle returns null.
            partitionOfVehicle = null;
            // Pairs with the SortFrom call in SetupIndicesInSceneForMonsters, which fills the
            // indexer again when monsters are next attached.
            NameIndexer.Reset();
            Debug.Log("2 --- RaceWorld.Uninit()");
        }

        public void SetupClient()
        {
            // Subscribes the monster message handlers; each call should be matched by
            // TeardownClient so the handlers do not stay attached to this world.
            RegisterNetHandlerForClient();
        }

        public void TeardownClient()
        {
            UnregisterNetHandlerForClient();
        }

        private void UninitMonsters()
        {
            foreach (var monster in Monsters)
            {
                monster.Uninit();
            }
            ClearMonsters();
        }

        private void StartMonsters()
        {
            foreach (var monster in Monsters)
            {
                monster.StartState();
            }
        }

        #region NetHandle

        private void RegisterNetHandlerForClient()
        {
            // The movement handler is registered only when receiving movement messages is enabled,
            // and UnregisterNetHandlerForClient checks the same flag to mirror it.
            if (!SystemConfig.Instance.DisableMonsterMovementMessageReceiving)
            {
                NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgMonsterMovement>(OnReceiveMonsterMovement);
            }
            NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgMonsterStateInfo>(OnReceiveMonsterStateInfo);
            NetHandlerRegistry.Instance.RegistHandler<RaceProtocol.MsgMonsterCommand>(OnReceiveMonsterCommand);
        }

        private void UnregisterNetHandlerForClient()
        {
            if (!SystemConfig.Instance.DisableMonsterMovementMessageReceiving)
            {
                NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgMonsterMovement>(OnReceiveMonsterMovement);
            }            
            NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgMonsterStateInfo>(OnReceiveMonsterStateInfo);
            NetHandlerRegistry.Instance.UnregistHandler<RaceProtocol.MsgMonsterCommand>(OnReceiveMonsterCommand);
        }

        private void OnReceiveMonsterMovementList(string peerId, RaceProtocol.MsgMonsterMovementList list)
        {
            foreach (var message in list.ListList)
            {
                OnReceiveMonsterMovement(peerId, message);
            }
        }

        private void OnReceiveMonsterMovement(string peerId, RaceProtocol.MsgMonsterMovement message)
        {
            // Messages name monsters by scene index; an index with no monster is logged by Monster
            // and the message is dropped.
            IMonster monster = Monster(message.Index);
            if (monster != null)
            {
                // With a height field the position is built as (X, H, Y), putting H on the
                // vertical axis; without it only the ground-plane X and Y are passed as a Vector2.
                if (message.HasH)
                {
                    monster.ClientOnReceiveRemoteMovementInfo(new Vector3(message.X, message.H, message.Y),
                        new Vector2(message.Vx, message.Vy),
                        message.RotAngle);
                }
                else
                {
                    monster.ClientOnReceiveRemoteMovementInfo(new Vector2(message.X, message.Y),
                            new Vector2(message.Vx, message.Vy),
                            message.RotAngle);
                }
            }
        }

        private void OnReceiveMonsterStateInfo(string peerId, RaceProtocol.MsgMonsterStateInfo message)
        {
            // Same index lookup; the state id is forwarded unchanged and unknown monsters are
            // ignored.
            IMonster monster = Monster(message.Index);
            if (monster != null)
            {
                monster.ClientOnReceiveStateInfo(message.StateId);
            }
        }

        private void OnReceiveMonsterCommand(string peerId, RaceProtocol.MsgMonsterCommand message)
        {
            // Same index lookup; the command id is forwarded unchanged and unknown monsters are
            // ignored.
            IMonster monster = Monster(message.Index);
            if (monster != null)
            {
                monster.ClientOnReceiveCommand(message.CommandId);
            }
        }

        #endregion NetHandle


        private void SetupIndicesInSceneForMonsters()
        {
            // The indexer is filled from the monster names, and each monster then gets the
            // position of its name in NameIndexer.Names as IndexInScene, the number network
            // messages use to find it.
            NameIndexer.SortFrom(monsters.Keys);
            for (int i = 0; i < NameIndexer.Names.Count; ++i)
            {
                string monsterName = NameIndexer.Index2Name(i);
                IMonster monster = Monster(monsterName);
                // A name with no registered monster is skipped, leaving that index unassigned.
                if (null != monster)
                {
                    monster.IndexInScene = i;
                }
            }
        }

    }
}
