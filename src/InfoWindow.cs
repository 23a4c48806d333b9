/*
 * Declares a window type that adds nothing to WindowBase's behaviour.
 */
using Assets.Scripts.Infrastructure.Services;
using Assets.Scripts.Infrastructure.Services.AudioServiceFolder;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : WindowBase
{
}
