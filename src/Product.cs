/*
 * Plain data holder for one product. The static strings give the JSON key for each field; for
 * example, productCurrentId holds "currencyId".
 */
using System;

public class Product
{
    public String id;       //商品ID
    public String type;     //商品类型
    public String name;     //商品名称
    public String currencyId;   //货币单位
    public String price;    //价格
    public String rate;     //比列
    public String extInfo;  //商品描述

    public static String productId = "id";
    public static String productType = "type";
    public static String productName = "name";
    public static String productCurrentId = "currencyId";
    public static String productPrice = "price";
    public static String productRate = "rate";
    public static String productExtInfo = "extInfo";
}
