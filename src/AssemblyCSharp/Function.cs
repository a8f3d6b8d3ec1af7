/*
 * Loads text assets from Unity Resources and turns map JSON into a list of MapEnemyPosition
 * records with Json.NET. GetListEnemyFromMap feeds the text from LoadFileFromResource straight
 * into JsonConvert. Two helpers convert between 0/1 integers and booleans.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using System;
using System.IO;
using Newtonsoft.Json;

namespace AssemblyCSharp {
    public class Function {
        public Function() {
        }

        /// <summary>
        /// Reads a TextAsset from Resources; a missing file makes textAsset null and the
        /// .text access throws before the null check is reached.
        /// </summary>
        public static string LoadFileFromResource(string FileName) 
        {
            string dataAsString = null;
            // The Resources.Load path is relative to a Resources folder and has no file extension.
            TextAsset textAsset = (TextAsset)Resources.Load(FileName, typeof(TextAsset));
            TextReader tr = new StringReader(textAsset.text);
            if (tr == null) {
                Debug.Log("not found or not readable");
            } else {
                dataAsString = tr.ReadToEnd();
            }
            return dataAsString;
        }

        /// <summary>
        /// The JSON must be an array of objects whose field names match MapEnemyPosition's public
        /// fields.
        /// </summary>
        public static List<MapEnemyPosition> GetListEnemyFromMap(string mapPath) 
        {
            string file = LoadFileFromResource(mapPath);
            return JsonConvert.DeserializeObject<List<MapEnemyPosition>>(file);
        }

        /// <summary>
        /// Any non-zero value, negatives included, gives true, so 2 and -1 both map to true.
        /// </summary>
        public static bool Convert01ToBoolean(int i) {
            if (i == 0) {
                return false;
            }
            return true;
        }

        public static int ConvertBooleanTo01(bool b) {
            if (b) {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// The parameterless constructor lets Json.NET create instances and then fill the public
    /// fields.
    /// </summary>
    [System.Serializable]
    public class MapEnemyPosition {
        public Constant.TYPE_OF_ENEMY typeOfEnemy;
        public Vector3[] lastPosition;
        public float[] movingDelayTime;
        public int[] path;
        public MapEnemyPosition() {}
        public MapEnemyPosition(Constant.TYPE_OF_ENEMY type, Vector3[] lastPos, float[] delayTime, int[] path) {
            this.typeOfEnemy = type;
            this.lastPosition = lastPos;
            this.movingDelayTime = delayTime;
            this.path = path;
        }
    }

}
