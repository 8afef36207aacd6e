/*
 * XML-mapped cutscene with a name, a start state and CutState array; setting startState, as
 * deserialization does, also resets currentState.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

[XmlRoot("CUTSCENE")]
public class CutScene {
    [XmlAttribute("name")]
    public string name;
    
    [XmlAttribute("startState")]
    public int startState {
        get { return _startState; }
        set { _startState = value; currentState = _startState; }
    }
    private int _startState;
    
    [XmlIgnore()]
    public int currentState;
    
    [XmlArray("STATES")]
    [XmlArrayItem("STATE")]
    public CutState[] state;
}
