/*
 * Plain data for one fuel order: its label, litres, gas name and cost.
 */
using UnityEngine;

public class Order 
{
    public string orderNum;
    public float liters;
    public string gasName;
    public float cost;
}
