/*
 * Constants for SDK callbacks: numeric codes for the init, pay and exit listener types, and the
 * key names in a response payload.
 */
using System;

public class Response
{
    //协议常量值
    public static long LISTENER_TYPE_INIT = 100;
    public static long LISTENER_TYPE_PAY = 101;
    public static long LISTENER_TYPE_EXIT = 102;

    public static String CODE = "code";
    public static String STATUS = "status";
    public static String MESSAGE = "message";
    public static String TYPE = "type";
    public static String DATA = "data";
    public static String TRADEID = "tradeId";
}
