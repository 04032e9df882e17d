/*
 * Declares a MonoBehaviourGUI subclass that adds no members.
 */
using UnityEngine;
using Prime31;
using DorbeBex;

public class RRLocalNotificationGUI : MonoBehaviourGUI {
}
