/*
 * Builds an 800 by 600 canvas with one child element carrying the control components and prints
 * the element's layout. It then opens an inspector panel for each editor the control returns,
 * types into those panels as a user would, and prints the layout and one panel field again.
 */
using System;
using Common;
using Common._evbevelControl;
using Common._evbevelControl.Components;
using UICommon._evbevelControl;
using UnityEngine;
using UnityEngine.UI;

// Plays the host's part: a stage canvas with one control, whose inspector panels are opened and
// typed into as a user would.
var stage = new GameObject("UIRuntimeStage", typeof(RectTransform), typeof(Canvas));
((RectTransform)stage.transform).sizeDelta = new Vector2(800f, 600f);

var element = new GameObject("Button", typeof(RectTransform), typeof(Control), typeof(ControlTransform), typeof(URectTransform), typeof(UTransform));
// Passing false keeps the element's local values rather than its world position.
element.transform.SetParent(stage.transform, false);
var rect = (RectTransform)element.transform;
Print("before", rect);

foreach (var editor in element.GetComponent<Control>().GetEditors())
{
    editor.CreateInspectorGui();
    Console.WriteLine("opened " + editor.GetType().Name + " for " + editor.Target.GetType().Name);
}
EngineLoop.Frame();

// Instantiated panels are named after their view with "(Clone)" appended, so they are found under
// that name.
var layoutPanel = GameObject.Find("RectTransformEditor(Clone)").transform;
var width = layoutPanel.Find("Size/Horizontal/Width").GetComponent<InputField>();
width.text = "240";
// Only the width field has its editing ended; the other two fields just get new text.
width.DeactivateInputField();

var rectPanel = GameObject.Find("URectTransformEditor(Clone)").transform;
rectPanel.Find("H/Horizontal/H1/1").GetComponent<InputField>().text = "35";
var pivotX = rectPanel.Find("Pivot/Horizontal/X").GetComponent<InputField>();
pivotX.text = "0";
EngineLoop.Frame();
EngineLoop.Frame();

Print("after", rect);
Console.WriteLine("rect panel shows " + rectPanel.Find("H/Horizontal/H1/1/Label").GetComponent<Text>().text + " = " +
                  rectPanel.Find("H/Horizontal/H1/1").GetComponent<InputField>().text);

static void Print(string when, RectTransform rt) =>
    Console.WriteLine($"{when}: anchoredPosition {rt.anchoredPosition}, size {rt.rect.size}, pivot {rt.pivot}, anchors {rt.anchorMin}-{rt.anchorMax}");
