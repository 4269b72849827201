/*
 * Configures the home settings panel from a MyHome: each of seven fixed positions in MyHomeItems
 * becomes a particular control, bound to a MyHomeController callback and loaded with the current
 * value. Once all items are set, the switcher is refreshed and the language controller re-applies
 * its texts. Items past position 6 match no case and are left as they are.
 */
using UnityEngine;

public class MyHomeInspector : MonoBehaviour
{
    public InspectorSwitcher InspectorSwitcherScript;
    public InspectorItem[] MyHomeItems;
    public Sprite AddSprite;

    public void Set(MyHome myHome)
    {
        for (int i = 0; i < MyHomeItems.Length; i++)
        {
            // The array position alone picks the control, so MyHomeItems must be ordered to match
            // these cases.
            switch (i)
            {
                case 0: //wall colour     
                    // With hide selected, items 0, 2 and 3 are switched off; otherwise they are
                    // switched on again, since the same objects are reused on every call.
                    if(myHome.hide.selected)
                    {
                        MyHomeItems[i].gameObject.SetActive(false);
                        continue;
                    }
                    MyHomeItems[i].gameObject.SetActive(true);
                    MyHomeItems[i].SetVoidButton(MyHomeController.Instance.CreateWallMenu, null, MyHomeController.Instance.BuildingWallMaterial.mainTexture, "wallColor", MyHomeController.Instance.BuildingWallMaterial.mainTexture.name);
                    continue;

                case 1: //floor colour       
                    MyHomeItems[i].SetVoidButton(MyHomeController.Instance.CreateGroundMenu, null, MyHomeController.Instance.GroundMaterial.mainTexture, "floorColor", MyHomeController.Instance.GroundMaterial.mainTexture.name);
                    continue;

                case 2: //window frame color
                    if(myHome.hide.selected)
                    {
                        MyHomeItems[i].gameObject.SetActive(false);
                        continue;
                    }
                    MyHomeItems[i].gameObject.SetActive(true);
                    MyHomeItems[i].SetColorButton(1, myHome.window, "frameColor", null);
                    continue;

                case 3: //wall pattern
                    if(myHome.hide.selected)
                    {
                        MyHomeItems[i].gameObject.SetActive(false);
                        continue;
                    }
                    MyHomeItems[i].gameObject.SetActive(true);
                    MyHomeItems[i].SetDropdown(MyHomeController.Instance.SwitchWall, MyHomeController.Instance.WallOptions[LanguageController.Instance.actualLng], myHome.type, "wallPattern");
                    continue;

                case 4: //deco
                    MyHomeItems[i].SetVoidButton(MyHomeController.Instance.CreateDecoMenu, AddSprite, null, "decorationObjects");
                    continue;

                case 5: //sun dir
                    // Direction is passed as a fraction of 360, so 90 becomes 0.25, while
                    // intensity below is passed unscaled against a maximum of 1.
                    MyHomeItems[i].SetSlider(MyHomeController.Instance.SunDirection, 360, myHome.sunDir / 360f, "sunDirection");
                    continue;

                case 6: //sun int
                    MyHomeItems[i].SetSlider(MyHomeController.Instance.SunIntensity, 1, myHome.sunInt, "sunIntensity");
                    continue;
            }
        }

        InspectorSwitcherScript.Switch();

        //refresh language:
        LanguageController.Instance.Refresh();
    }
}
