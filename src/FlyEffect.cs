using UnityEngine;
using LitJson;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class FlyEffect : MonoBehaviour {
    public GameObject FlyMoveFabs;
    public GameObject FlyCon;
    public GameObject MoveCoinPosObj;

    /// <summary>
    /// 飞出延伸动画
    /// </summary>
    /// <param name="num">数量，原则上不超过10个</param>
    /// <param name="startPos">开始位置</param>
    /// <param name="startPosType">开始位置类型，传coin是金币，其他的填sprite，资源路径需要填写</param>
    /// <param name="posY">开始位置y轴偏移</param>
    public void FlyEffectShow(int num, Vector3 startPos, string startPosType = "coin",float posY = 100f,string loadImgName = "",string loadImgPath = "",float scale=1f)
    {
        // The custom sprite goes on this call's coins only; the template keeps the coin image.
        Sprite loadSprite = null;
        if(loadImgName != "")
        {
            loadSprite = Util.GetSpritePrefabs(loadImgName,loadImgPath);
        }

        // At most 10 coins are spawned, and zero or a negative count spawns none.
        if(num > 10)
        {
            num = 10;
        }
        for (int i = 0; i< num; i++)
        {
            GameObject effectItem = Instantiate(FlyMoveFabs);
            effectItem.transform.SetParent(FlyCon.gameObject.transform);
            if(loadSprite != null)
            {
                effectItem.GetComponent<Image>().sprite = loadSprite;
            }
            // x and y come from startPos, y raised by posY, and z keeps its value from after parenting.
            Vector3 temPos = effectItem.transform.position;
            temPos.x = startPos.x;
            temPos.y = startPos.y + posY;
            effectItem.transform.position = temPos;
            effectItem.transform.localScale = new Vector3(scale, scale, scale);
            effectItem.AddComponent<curve>();
            // Every coin flies to the counter's current position in 0.5 s and destroys itself when
            // it arrives.
            effectItem.GetComponent<curve>().StartMove(effectItem.transform.position, MoveCoinPosObj.transform.position, false, 0.5f);
        }
    }
}
