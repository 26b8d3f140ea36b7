namespace ErpBS100 { public class ErpBS {} }
