/*
 * Stores the part IDs and colours that make up a face and round-trips them through a
 * comma-separated string. UpdateItemID and UpdateColor pick a field by part name and ignore names
 * they do not list. ToString writes seven values, and FromString reads them back by position.
 */
using UnityEngine;

namespace Assets.Scripts.Models
{
    public class FaceData
    {
        public FaceData()
        {

        }

        public int FaceID { get; set; }
        public int HairID { get; set; }
        public int EyesID { get; set; }
        public int MoustacheID { get; set; }
        public int BeardID { get; set; }
        public string SkinColor { get; set; }
        public string HairColor { get; set; }

        public void UpdateItemID(string name, int id)
        {
            switch (name)
            {
                case ("Face"):
                    this.FaceID = id;
                    break;
                case ("Hair"):
                    this.HairID = id;
                    break;
                case ("Eyes"):
                    this.EyesID = id;
                    break;
                case ("Moustache"):
                    this.MoustacheID = id;
                    break;
                case ("Beard"):
                    this.BeardID = id;
                    break;
            }
        }

        public void UpdateColor(string name, string color) 
        {
            switch (name)
            {
                // The "Face" part's colour is stored as SkinColor.
                case ("Face"):
                    this.SkinColor = color;
                    break;
                case ("Hair"):
                    this.HairColor = color;
                    break;
            }
        }


        public override string ToString()
        {
            // Example: IDs 1,2,3,0,0 with colours "a" and "b" give "1,2,3,0,0,a,b,"; the trailing
            // comma makes Split return an empty eighth field, which FromString ignores.
            return FaceID + "," + HairID + "," + EyesID + "," + MoustacheID + "," + BeardID + "," + SkinColor + "," + HairColor + ",";
        }

        public static FaceData FromString(string str)
        {
            FaceData faceModel = new FaceData();
            var data = str.Split(',');
            // int.Parse throws FormatException on a non-numeric field, and fewer than seven fields
            // throw IndexOutOfRangeException; a colour containing a comma shifts every later
            // field.
            faceModel.FaceID = int.Parse(data[0]);
            faceModel.HairID = int.Parse(data[1]);
            faceModel.EyesID = int.Parse(data[2]);
            faceModel.MoustacheID = int.Parse(data[3]);
            faceModel.BeardID = int.Parse(data[4]);
            faceModel.SkinColor = data[5];
            faceModel.HairColor = data[6];
            return faceModel;
        }

    }
}
