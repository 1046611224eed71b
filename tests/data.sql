-- Test data for the SQL Server stand-in: loaded after db/schema.sql by the tests (DbFixture).
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('AG1','Agent One','AGONE','AH1');
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('AG2','Agent Two','AGTWO','AH2');
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('HL1','Haulier One','HLONE','H1');
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('OP1','Operator One','OPONE','O1');
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('CT1','Contractor One','CTONE','C1');
INSERT INTO KPCREFTABLE.dbo.REF_TRADER_PROFILE (trader_code, trader_name, short_name, ah_code) VALUES ('SA1','Shipping Agent One','SAONE','S1');
INSERT INTO KPCREFTABLE.dbo.ActivityCode VALUES ('01','Discharge')
INSERT INTO KPCREFTABLE.dbo.ActivityCode VALUES ('05','Loading')
INSERT INTO KPCREFTABLE.dbo.ActivityCode VALUES ('10','Gate In')
GO
INSERT INTO KPCEGATEWAY.dbo.master_scn VALUES ('SCN001','SCN001','MV SEA STAR','V123','001E','SA1','B1','2012-03-05 06:00:00','2012-03-07 18:00:00','2012-03-05 08:00:00');
INSERT INTO KPCEGATEWAY.dbo.master_scn VALUES ('SCN002','SCN002','MV OCEAN','V456','002W','SA1','B2','09/Mar/2012 06:00:00','10/Mar/2012 18:00:00','09/Mar/2012 07:00:00');
INSERT INTO KPCVOUCHER.dbo.WrkBerthPerf (VoucherNo, SCN, StartWork, EndWork, DischargeMT20, DischargeFCL20, Hatch, UnCont, GrossWrkHrs, NettWrkHrs, DelayHrs, GrossRate, NettRate, VoucheredOn, VoucheredBy, VouPrinted, ContAgent)
  VALUES ('V0001','SCN001','2012-03-05 09:00:00','2012-03-05 15:30:00','1','1',4,7,6.5,5,1.5,1.1,1.4,'2012-03-08 10:00:00','u1',0,'AG1');
GO
INSERT INTO importhdr VALUES ('R1','SCN001','SA1','Shipping Agent One',0,NULL,0);
INSERT INTO importItem VALUES ('R1','SCN001','ABCU0000001','MT',20,'GP',2.2,'OP1','AG1','Importer A','010203','HBL1',1,'2012-03-05 10:00:00',1,0,0,'1','A01','05/Mar/2012 12:00:00','8','8.6');
INSERT INTO importItem VALUES ('R1','SCN001','ABCU0000002','FCL',40,'OG',20.5,'OP1','AG1','Importer B','010204','HBL2',1,'2012-03-05 11:00:00',1,0,1,NULL,'A02','2012-03-05 13:00:00','8','9.6');
INSERT INTO importItem VALUES ('R1','SCN001','ABCU0000003','LCL',45,'GP',10,'OP1','AG2','Importer C','010205','HBL3',0,NULL,0,1,0,'2',NULL,NULL,'8','9.6');
INSERT INTO importItem VALUES ('R1','SCN001','abcu0000004','fcl',20,'GP',15,'OP1','AG2','Importer D','010206','HBL4',1,'2012-03-05 12:00:00',1,0,0,NULL,'B01','2012-03-06 09:00:00','8','8.6');
INSERT INTO exporthdr VALUES ('E1','SCN001','SA1','Shipping Agent One',0,NULL,0);
INSERT INTO exportItem (refno, scn, containerno, contStatus, [size], contType, tonnage, Operator, contAgent, exporter, stowage, isdno, wicpicked, loadon, loaded, restow, transhipment, dgclass)
  VALUES ('E1','SCN001','XYZU0000001','FCL',20,'GP',18,'OP1','AG1','Exporter A','020101','ISD1',1,'2012-03-06 10:00:00',1,0,0,'3');
INSERT INTO exportItem (refno, scn, containerno, contStatus, [size], contType, tonnage, Operator, contAgent, exporter, stowage, isdno, wicpicked, loadon, loaded, restow, transhipment, dgclass)
  VALUES ('E1','SCN001','XYZU0000002','MT',40,'OG',4,'OP1','AG1','Exporter B','020102','ISD2',1,'2012-03-06 11:00:00',1,0,1,NULL);
INSERT INTO exportItem (refno, scn, containerno, contStatus, [size], contType, tonnage, Operator, contAgent, exporter, stowage, isdno, wicpicked, loadon, loaded, restow, transhipment, dgclass)
  VALUES ('E1','SCN001','XYZU0000003','FCL',40,'GP',22,'OP1','AG2','Exporter C','020103','ISD3',0,NULL,0,1,0,NULL);
GO
INSERT INTO wicdishdr (refno, scn, craneno, craneoptr, workshift, startime, endtime, rest, openhatch, closehatch, note) VALUES ('R1','SCN001','QC1','OP01','1','2012-03-05 09:00:00','2012-03-05 15:30:00',1,2,2,'discharge');
INSERT INTO wicdishdr (refno, scn, craneno, craneoptr, workshift, startime, endtime, rest, openhatch, closehatch, note) VALUES ('E1','SCN001','QC1','OP01','2','2012-03-06 09:30:00','2012-03-06 12:00:00',0,1,1,'loading');
INSERT INTO wicdishdr (refno, scn, craneno, craneoptr, workshift, startime, endtime, rest, openhatch, closehatch, note) VALUES ('R2','SCN001','SC','OP02','3','2012-03-05 01:00:00','2012-03-05 05:00:00',1,0,0,'ship crane');
INSERT INTO wicdishdr (refno, scn, craneno, craneoptr, workshift, startime, endtime, rest) VALUES ('R9','SCN002','QC2','OP01','1','2012-03-09 09:00:00','2012-03-09 10:00:00',0);
INSERT INTO wicdishdr (refno, scn, craneno, craneoptr, workshift, startime, endtime, rest) VALUES ('R1','SCN003','QC2','OP02','1','2012-03-07 09:00:00','2012-03-07 10:00:00',0);
INSERT INTO craneOperator VALUES ('OP01','Ali');
INSERT INTO craneOperator VALUES ('OP02','Bakar');
INSERT INTO wic VALUES ('R1','SCN001','ABCU0000001','R1',20,'2012-03-05 10:00:00','OP01','T1','Driver1','1',0,0,0,'1');
INSERT INTO wic VALUES ('R1','SCN001','ABCU0000002','R1',40,'2012-03-05 11:00:00','OP01','T2','Driver2','1',1,0,0,'2');
INSERT INTO wic VALUES ('R1','SCN001','abcu0000004','R1',20,'2012-03-05 12:00:00','op01','T3','Driver3','1',0,0,0,'1');
INSERT INTO wic VALUES ('R2','SCN001','ABCU0000003','R2',45,'2012-03-05 02:00:00','OP02','T4','Driver4','3',0,1,0,'4');
INSERT INTO wic VALUES ('E1','SCN001','XYZU0000001','E1',20,'2012-03-06 10:00:00','OP01','T5','Driver5','2',0,0,0,'1');
INSERT INTO wic VALUES ('E1','SCN001','XYZU0000002','E1',40,'2012-03-06 11:00:00','OP01','T6','Driver6','2',0,0,0,'1');
INSERT INTO wic VALUES ('E1','SCN001','XYZU0000003','E1',40,'2012-03-06 11:30:00','OP01','T7','Driver7','2',0,0,1,'1');
INSERT INTO WICHATCH VALUES ('SCN001','2012-03-05 09:00:00','2012-03-05 09:10:00','2012-03-05 15:00:00','2012-03-05 15:10:00');
INSERT INTO WICHATCH VALUES ('SCN001','2012-03-05 10:00:00','2012-03-05 10:10:00',NULL,NULL);
INSERT INTO wicDelay VALUES ('R1','SCN001','RAIN','2012-03-05 09:00:59','2012-03-05 09:30:00');
INSERT INTO wicDelay VALUES ('R1','SCN001','BRK','2012-03-05 12:00:00','2012-03-05 13:00:00');
GO
INSERT INTO container VALUES ('ABCU0000001',20,'GP','8.6','8','OP1');
INSERT INTO container VALUES ('ABCU0000002',40,'OG','9.6','8','OP1');
INSERT INTO cycle VALUES ('CY1','ABCU0000001','SCN001','SCN002','2012-03-05 10:00:00','2012-03-10 10:00:00');
INSERT INTO cycle VALUES ('CY2','ABCU0000002','SCN001',NULL,'2012-03-05 11:00:00',NULL);
INSERT INTO inward VALUES ('IN1','CY1','OP1','AG1','MT','VESSEL',20,'2012-03-05 10:00:00');
INSERT INTO inward VALUES ('IN2','CY2','OP1','AG1','FCL','VESSEL',40,'2012-03-05 11:00:00');
INSERT INTO outward VALUES ('CY1','AG2','FCL','2012-03-10 10:00:00');
INSERT INTO contCurrentCY (containerno, scn, cylocation, [size], operator, shipAgent, contAgent, status, Tonnage, inwardno, datein, custom, restow, transhipment, DGClass, cycleno, mode)
  VALUES ('ABCU0000002','SCN001','A02',40,'OP1','SA1','AG1','FCL',20.5,'IN2','2012-03-05 11:00:00','CUS',0,1,NULL,'CY2','IMP');
INSERT INTO contActivities VALUES ('SCN001','ABCU0000001','A01','2012-03-05 10:00:00','01',20,'MT','OP1','SA1','AG1','discharged','CY1');
INSERT INTO contActivities VALUES ('SCN001','ABCU0000001','A01','2012-03-05 12:00:00','10',20,'MT','OP1','SA1','AG1','gate in','CY1');
INSERT INTO contActivities VALUES ('SCN001','XYZU0000001','B05',GETDATE(),'05',20,'FCL','OP1','SA1','AG1','loaded','CY3');
INSERT INTO MANIFEST VALUES ('SCN001','ABCU0000001','MBL1');
INSERT INTO ISDDOC VALUES ('SCN001','XYZU0000001','BK1');
INSERT INTO locationBlock VALUES ('A',100);
INSERT INTO locationBlock VALUES ('B',50);
INSERT INTO locationCY VALUES ('ABCU0000002','A','GP');
INSERT INTO oprtyard VALUES ('A02');
GO
INSERT INTO gatepass VALUES ('GP1','SCN001','IN','ABCU0000005','FCL','GP',20,12,'IID1','REG1','HL1','WAA1234','SCN001','A03','OP1','AG1','8','8.6','2012-03-05 08:00:00','2012-03-05 09:15:00',1,'2012-03-05 09:30:00');
INSERT INTO gatepass VALUES ('GP2','SCN001','OUT','ABCU0000001','MT','GP',20,2.2,'IID2','REG2','HL1','WAB1','SCN001','A01','OP1','AG1','8','8.6','2012-03-05 08:00:00','2012-03-05 14:00:00',1,NULL);
INSERT INTO gatepass VALUES ('GP3','SCN001','IN','ABCU0000006','MT','GP',40,4,'IID3','REG3','HL1','WAC1','SCN001','A04','OP1','AG2','8','9.6','2012-03-06 08:00:00','2012-03-06 10:00:00',1,NULL);
INSERT INTO gatepass VALUES ('GP4','SCN001','in','ABCU0000007','FCL','GP',40,25,'IID4','REG4','HL1','WAD1','SCN001','A05','OP1','AG2','8','9.6','2012-03-06 08:00:00','2012-03-06 23:00:00',1,NULL);
INSERT INTO gatepass VALUES ('GP5','SCN001','IN','ABCU0000008','FCL','GP',20,10,'IID5','REG5','HL1','WAE1','SCN001','A06','OP1','AG1','8','8.6','2012-03-06 08:00:00',NULL,0,NULL);
INSERT INTO StuffHdr VALUES ('ST1','SCN001','DOC1','CT1','Exporter A',1,0,'2012-03-07 10:00:00');
INSERT INTO StuffItem VALUES ('ST1','SCN001','XYZU0000001','FCL',20,'OP1','A01','B02','GEN','Rubber');
INSERT INTO unstuffHdr VALUES ('US1','SCN001','DOC2','CT1','Importer A',1,1,'2012-03-08 10:00:00');
INSERT INTO unstuffItem VALUES ('US1','SCN001','ABCU0000002','FCL',40,'OP1','A02','C01','GEN','Tyres');
INSERT INTO userpass VALUES ('u1','User One','ADMIN');
INSERT INTO Userlog VALUES ('u1','2012-03-05 08:00:00','Inquiry','login');
INSERT INTO Userlog VALUES ('U1','2012-03-05 09:00:00','Inquiry','filter');
GO
-- today's gate passes (Daily Gate In/Out opens on today)
INSERT INTO gatepass VALUES ('GT1','SCN002','IN','TODU0000001','FCL','GP',20,11.5,'IID6','REG6','HL1','WTA1','SCN002','C01','OP1','AG1','8','8.6',GETDATE(),GETDATE(),1,NULL);
INSERT INTO gatepass VALUES ('GT2','SCN002','IN','TODU0000002','MT','GP',40,3,'IID7','REG7','HL1','WTB1','SCN002','C02','OP1','AG1','8','9.6',GETDATE(),GETDATE(),1,NULL);
INSERT INTO gatepass VALUES ('GT3','SCN002','OUT','TODU0000003','LCL','GP',45,7,'IID8','REG8','HL1','WTC1','SCN002','C03','OP1','AG2','8','9.6',GETDATE(),GETDATE(),1,NULL);
-- stuffing / unstuffing still pending
INSERT INTO StuffHdr VALUES ('ST2','SCN002','DOC3','CT1','Exporter B',0,0,NULL);
INSERT INTO StuffItem VALUES ('ST2','SCN002','XYZU0000009','LCL',40,'OP1','A07',NULL,'GEN','Cocoa');
INSERT INTO unstuffHdr VALUES ('US2','SCN002','DOC4','CT1','Importer B',0,0,NULL);
INSERT INTO unstuffItem VALUES ('US2','SCN002','ABCU0000009','FCL',20,'OP1','A08',NULL,'GEN','Rice');
GO
-- an export agent that ships nothing in (LoadContAgent)
INSERT INTO exportItem (refno, scn, containerno, contStatus, [size], contType, tonnage, Operator, contAgent, exporter, wicpicked, loaded, restow, transhipment)
  VALUES ('E2','SCN002','XYZU0000005','FCL',20,'GP',9,'OP1','AG2','Exporter D',0,0,0,0);
GO
-- located, picked or gated at the very start or end of 7 March or at the start of 8 March (date filter bounds)
INSERT INTO importItem (refno, scn, containerno, contStatus, [size], tonnage, unloaded, cylocation, dateInCY) VALUES ('R3','SCN003','EDGU0000001','FCL',20,5,1,'D01','2012-03-07 23:59:59.500');
INSERT INTO importItem (refno, scn, containerno, contStatus, [size], tonnage, unloaded, cylocation, dateInCY) VALUES ('R3','SCN003','EDGU0000002','FCL',20,5,1,'D02','2012-03-08 00:00:00');
INSERT INTO wic VALUES ('R3','SCN003','EDGU0000001','R3',20,'2012-03-07 00:00:00','OP02','T8','Driver8','1',0,0,0,'1');
INSERT INTO wic VALUES ('R3','SCN003','EDGU0000002','R3',20,'2012-03-07 23:59:59.500','OP02','T9','Driver9','1',0,0,0,'1');
INSERT INTO gatepass VALUES ('GP6','SCN003','IN','EDGU0000003','MT','GP',20,2,'IID9','REG9','HL1','WAF1','SCN003','D03','OP1','AG1','8','8.6','2012-03-06 08:00:00','2012-03-07 00:00:00',1,NULL);
GO
