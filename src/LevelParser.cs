/*
 * Loads one level by number: the constructor reads Content/levels/<number>.xml into memory, walks
 * every node with an XmlReader and fills the player, door, background, wall, spider, elephant and
 * rhino data that the properties then expose. Positions in the file are fractions that
 * convertToGameWidth and convertToGameHeight scale by the LevelModel's world size. Each object
 * type except walls then adds its own fixed offset, and the result is rounded to a whole number.
 * Because the helpers read CurrentLevel, the LevelModel has to exist before any element is parsed.
 * All parsing happens at construction; later changes go only through the setters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

//This class is responsible for taking in a level number i, and spitting out all of the important data in that level.
namespace Beck
{
    public class LevelParser
    {
        //string that gets XML file contents
        String contents;
        //model of level
        private LevelModel currentLevel;
        //level number parser is parsing
        private int levelNumber;
        //information about player. Stored as a tuple with (x,y).
        private Tuple<int,int> playerInfo;
        //information about the door of a level. Stored as a tuple with (x,y).
        private Tuple<int, int> doorInfo;
        //information about the spiders of a level. Stored as list of tuples with (x,y,LeftBound,RightBound,direction,shoot).
        private List<Tuple<float,float,float,float,int,int>> spiderList;
        //information about the elephants of a level. Stored as list of tuples with (x,y,direction).
        private List<Tuple<float,float,int>> elephantList;
        //information about the rhinos of a level. Stored as list of tuples with (x,y,LeftBound,RightBound,direction).
        private List<Tuple<float, float, float, float, int>> rhinoList;
        //information about the walls of a level. Stored as a list of tuples with (x,y,width,height).
        private List<Tuple<float, float, float, float>> wallList;
        //which set of background images to use
        private int backgroundInfo;
        /// <summary>
        /// Every wall becomes a square of this many game units; the file supplies only its
        /// position.
        /// </summary>
        private int TERRAIN_SIZE = 20;
        
        //list of getters and setters
        public LevelModel CurrentLevel
        {
            get
            {
                return this.currentLevel;
            }
            set
            {
                this.currentLevel = value;
            }
        }
        public Tuple<int,int> PlayerInfo
        {
            get
            {
                return this.playerInfo;
            }
            set
            {
                this.playerInfo = value;
            }
        }
        public Tuple<int, int> DoorInfo
        {
            get
            {
                return this.doorInfo;
            }
            set
            {
                this.doorInfo = value;
            }
        }
        public List<Tuple<float, float, float, float,int,int>> SpiderList
        {
            get
            {
                return this.spiderList;
            }
            set
            {
                this.spiderList = value;
            }
        }
        public List<Tuple<float, float, float, float, int>> RhinoList
        {
            get
            {
                return this.rhinoList;
            }
            set
            {
                this.rhinoList = value;
            }
        }
        public List<Tuple<float,float,int>> ElephantList
        {
            get
            {
                return this.elephantList;
            }
            set
            {
                this.elephantList = value;
            }
        }
        public List<Tuple<float, float, float, float>> WallList
        {
            get
            {
                return this.wallList;
            }
            set
            {
                this.wallList = value;
            }
        }
        public int BackgroundInfo
        {
            get
            {
                return this.backgroundInfo;
            }
            set
            {
                this.backgroundInfo = value;
            }
        }
        public int LevelNumber
        {
            get
            {
                return this.levelNumber;
            }
            set
            {
                this.levelNumber = value;
            }
        }
        
        //constructor
        public LevelParser(int i)
        {
            // Created first because the conversion helpers read its world width and height.
            this.CurrentLevel = new LevelModel(i);
            levelNumber = i;
            // Player and door default to (0,0) when the file has no such element; if it has
            // several, the last one read wins.
            PlayerInfo = Tuple.Create(0,0);
            DoorInfo = Tuple.Create(0,0);
            
            spiderList = new List<Tuple<float, float, float, float,int,int>>();
            elephantList = new List<Tuple<float,float,int>>();
            rhinoList = new List<Tuple<float,float,float,float,int>>();
            wallList = new List<Tuple<float, float, float, float>>();

            // The path is relative to the working directory, and a missing file makes ReadAllText
            // throw, so no parser is built.
            contents = System.IO.File.ReadAllText("Content//levels//" + i + ".xml");

            XmlReader reader = XmlReader.Create(new StringReader(contents));
            // Read visits every node, end tags included, so each branch also checks IsStartElement
            // to act once per element.
            while (reader.Read())
            {
                if (reader.Name == "Player" && reader.IsStartElement())
                {
                    // MoveToAttribute finds attributes by name, so their order in the file does
                    // not matter; Convert.ToInt32 rounds the scaled value to the nearest integer,
                    // e.g. y = 0.25 in a 600-high world gives 150.
                    reader.MoveToAttribute("y");
                    int y = (Convert.ToInt32(convertToGameHeight(reader.Value)));
                    reader.MoveToAttribute("x");
                    int x = (Convert.ToInt32(convertToGameWidth(reader.Value)));
                    PlayerInfo = Tuple.Create(x, y);
                }
                
                else if (reader.Name == "Background" && reader.IsStartElement())
                {
                    // Animal names map to 0 to 2, and digit strings 0 to 7 map to their own value;
                    // the two chains never both match, and any other value leaves backgroundInfo
                    // as it was, which is 0 for a fresh parser.
                    reader.MoveToAttribute("animal");
                    if (reader.Value.Equals("Spider"))
                    {
                        backgroundInfo = 0;
                    }
                    else if (reader.Value.Equals("Elephant"))
                    {
                        backgroundInfo = 1;
                    }
                    else if (reader.Value.Equals("Rhino"))
                    {
                        backgroundInfo = 2;
                    }
                    
                    if (reader.Value.Equals("0"))
                    {
                        backgroundInfo = 0;
                    }
                    else if (reader.Value.Equals("1"))
                    {
                        backgroundInfo = 1;
                    }
                    else if (reader.Value.Equals("2"))
                    {
                        backgroundInfo = 2;
                    }
                    else if (reader.Value.Equals("3"))
                    {
                        backgroundInfo = 3;
                    }
                    else if (reader.Value.Equals("4"))
                    {
                        backgroundInfo = 4;
                    }
                    else if (reader.Value.Equals("5"))
                    {
                        backgroundInfo = 5;
                    }
                    else if (reader.Value.Equals("6"))
                    {
                        backgroundInfo = 6;
                    }
                    else if (reader.Value.Equals("7"))
                    {
                        backgroundInfo = 7;
                    }
                }

                else if (reader.Name == "Wall" && reader.IsStartElement())
                {
                    reader.MoveToAttribute("y");
                    float y = convertToGameHeight(reader.Value);
                    reader.MoveToAttribute("x");
                    float x = convertToGameWidth(reader.Value);
                    // Walls keep their scaled position unrounded, unlike the other objects, and
                    // always get TERRAIN_SIZE for width and height.
                    wallList.Add(Tuple.Create(x, y, (float)TERRAIN_SIZE, (float)TERRAIN_SIZE));
                }

                else if (reader.Name == "Spider" && reader.IsStartElement())
                {
                    // Direction is read first because the offsets below depend on it.
                    reader.MoveToAttribute("Direction");
                    int direction = Convert.ToInt32(reader.Value);
                    reader.MoveToAttribute("y");
                    float y;
                    // Directions 0 and 2 keep the scaled y, and any other direction adds 15, e.g.
                    // direction 1 with y = 0.5 in a 600-high world gives 315.
                    if (direction == 0)
                    {
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value)));
                    }
                    else if (direction == 2)
                    {
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value)));
                    }
                    else
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 15));
                    reader.MoveToAttribute("x");
                    float x;
                    // x gets no offset for direction 3, 5 for direction 1, and 15 for 0, 2 or any
                    // other value.
                    if (direction == 3)
                    {
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value)));

                    }
                    else if (direction == 1)
                    {
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 5));
                    }
                    else
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 15));

                    // The bounds are stored as written, not scaled to the world size like x and y.
                    reader.MoveToAttribute("LeftBound");
                    float leftBound = Convert.ToSingle(reader.Value);
                    reader.MoveToAttribute("RightBound");
                    float rightBound = Convert.ToSingle(reader.Value);
                    int canShoot;
                    // Shoot is optional: MoveToAttribute returns false when it is absent, and the
                    // spider then gets 100.
                    if (reader.MoveToAttribute("Shoot"))
                    {
                        canShoot = Convert.ToInt32(reader.Value);
                    }
                    else
                    {
                        canShoot = 100;
                    }

                    // Tuple order is x, y, leftBound, rightBound, direction, canShoot, matching
                    // the SpiderList type.
                    spiderList.Add(Tuple.Create(x,y,leftBound,rightBound,direction,canShoot));
                }

                else if (reader.Name == "Elephant" && reader.IsStartElement())
                {
                    reader.MoveToAttribute("Direction");
                    int direction = Convert.ToInt32(reader.Value);
                    // File codes 0 and 2 are swapped before anything else, so the offsets below
                    // and the stored tuple both use the swapped code.
                    if (direction == 2)
                    {
                        direction = 0;
                    }
                    else if (direction == 0)
                    {
                        direction = 2;
                    }
                    reader.MoveToAttribute("y");
                    float y;
                    // With the swapped code, 0 adds 14 to y and every other direction adds 20; x
                    // adds 13 for 1, 30 for 3 and 15 otherwise. For example, a file direction of 2
                    // becomes 0 and gets +14 on y and +15 on x.
                    if (direction == 0)
                    {
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 14));
                    }
                    else if (direction == 2)
                    {
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 20));
                    }
                    else
                        y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 20));
                    reader.MoveToAttribute("x");
                    float x;
                    if (direction == 1)
                    {
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 13));
                    }
                    else if (direction == 3)
                    {
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 30));
                    }
                    else
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 15));
                    
                    // The stored direction is the swapped code, not the value written in the file.
                    elephantList.Add(Tuple.Create(x,y,direction));
                }

                else if (reader.Name == "Rhino" && reader.IsStartElement())
                {
                    // Rhinos always add 20 to y; x adds 40 for direction 0 and 20 for any other
                    // value, and the bounds are stored unscaled.
                    reader.MoveToAttribute("Direction");
                    int direction = Convert.ToInt32(reader.Value);
                    reader.MoveToAttribute("y");
                    float y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 20));
                    reader.MoveToAttribute("x");
                    float x;
                    if (direction == 0)
                    {
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 40));
                    }
                    else
                        x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 20));

                    reader.MoveToAttribute("LeftBound");
                    float leftBound = Convert.ToSingle(reader.Value);
                    reader.MoveToAttribute("RightBound");
                    float rightBound = Convert.ToSingle(reader.Value);

                    rhinoList.Add(Tuple.Create(x, y, leftBound, rightBound, direction));
                }

                else if (reader.Name == "Door" && reader.IsStartElement())
                {
                    // The door adds 80 to y and 20 to x before rounding; as with the player, a
                    // later Door element replaces an earlier one.
                    reader.MoveToAttribute("y");
                    int y = (Convert.ToInt32(convertToGameHeight(reader.Value) + 80));
                    reader.MoveToAttribute("x");
                    int x = (Convert.ToInt32(convertToGameWidth(reader.Value) + 20));
                    DoorInfo = Tuple.Create(x, y);
                }
            }
        }
        
        /// <summary>
        /// Multiplies the file's fraction by the level width; Convert.ToSingle parses with the
        /// current culture, so the decimal separator follows the machine's settings, and text that
        /// is not a number throws.
        /// </summary>
        private float convertToGameWidth(string s)
        {
            return Convert.ToSingle(s) * CurrentLevel.worldWidth;
        }

        /// <summary>
        /// Same as convertToGameWidth but scales by the level height, e.g. 0.5 against a height of
        /// 600 gives 300.
        /// </summary>
        private float convertToGameHeight(string s)
        {
            return Convert.ToSingle(s) * CurrentLevel.worldHeight;
        }

    }
}
